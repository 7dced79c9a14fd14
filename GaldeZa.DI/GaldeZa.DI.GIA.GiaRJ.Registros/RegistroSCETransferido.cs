/*
 * Defines the record whose base receives the code "0270", made of a fixed sequence of typed fields
 * that each instance builds for itself. The constructor keeps the given store and then registers
 * every field through AddFields, so the record is fully set up once construction ends.
 */
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
	public class RegistroSCETransferido : RegistroGiaRj, IRegistroMovimentoGiaRj
	{
		private readonly IGiaRjStore _giaRjStore;
		public RegistroSCETransferido(IGiaRjStore giaRjStore)
			 : base("0270")
		{
			_giaRjStore = giaRjStore;
			// Field initializers run before this constructor body, so every field handed to
			// AddField already exists here.
			AddFields();
		}
		private readonly NumericoCodigoIdentificacaoGiaSp _identificador = new NumericoCodigoIdentificacaoGiaSp("identificador", 15, true);
		private readonly NumericoCodigoIdentificacaoGiaSp _seqOcorrencia = new NumericoCodigoIdentificacaoGiaSp("Seqüencial da Ocorrência", 5, true);
		private readonly AlphaGiaSp _observacao = new AlphaGiaSp("observacao", 100);
		private readonly NumericoGiaSp _numeroInscricao = new NumericoGiaSp("Número de Inscrição", 8, true, true);
		private readonly AlphaGiaSp _serie = new AlphaGiaSp("Serie", 3);
		private readonly AlphaGiaSp _subSerie = new AlphaGiaSp("Sub Serie", 2);
		private readonly AlphaGiaSp _numNota = new AlphaGiaSp("Numero Nota", 6);
		private readonly AlphaGiaSp _codProcesso = new AlphaGiaSp("Codigo Processo", 10);
		private readonly NumericoGiaSp _numeroProcesso = new NumericoGiaSp("Num Processo", 20, true, true);
		private readonly NumericoAno _ano = new NumericoAno("Ano");
        private readonly NumericoGiaSp _valorSaldoTransferido = new NumericoGiaSp("Valor do Saldo Transferido", 15, true, true, 2);
		/// <summary>
		/// At 706 characters, the widest field, and it is registered after every data field.
		/// </summary>
		private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 706);

		/// <summary>
		/// Calls AddField once for each of the twelve declared fields, in the same order as their
		/// declarations.
		/// </summary>
		private void AddFields()
		{
			AddField(_identificador);
			AddField(_seqOcorrencia);
			AddField(_observacao);
			AddField(_numeroInscricao);
			AddField(_serie);
			AddField(_subSerie);
			AddField(_numNota);
			AddField(_codProcesso);
			AddField(_numeroProcesso);
			AddField(_ano);
			AddField(_valorSaldoTransferido);
			AddField(_filler);
		}
	}
}
