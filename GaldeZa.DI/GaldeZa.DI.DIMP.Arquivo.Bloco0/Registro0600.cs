/*
 * Writes one 0600 line for each entry in DIMPRegistros0600 of the loaded data. It has no child
 * records and does not read the argument array. The thirteen fields are registered once in the
 * constructor, and each entry overwrites all of them before AppendLine.
 */
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;


namespace GaldeZa.DI.DIMP.Arquivo.Bloco0
{
	public class Registro0600 : Registro
	{
		private readonly IDIMPCargaDeDados _dimpCargaDeDados;

		/// <summary>
		/// TP_AUTORIZ and TP_TRANSAC are one-position numeric fields, filled from TipoAutorizacao
		/// and ExisteTransacoes respectively.
		/// </summary>
		private readonly Numerico _tipoAutorizacao = new Numerico("TP_AUTORIZ", 1, true);
		private readonly Alpha _cnpj = new Alpha("CNPJ", 14);
		private readonly Numerico _existeTransacao = new Numerico("TP_TRANSAC", 1, true);
		private readonly Alpha _nomeFantasia = new Alpha("N_FANT", 255);
		private readonly Alpha _endereco = new Alpha("ENDERECO", 255);
		private readonly Alpha _cep = new Alpha("CEP", 8);
		private readonly Alpha _codigoMunicipo = new Alpha("COD_MUN", 7);
		private readonly Alpha _uf = new Alpha("UF", 2);
		private readonly Alpha _nomeResponsavel = new Alpha("NOME_RESP", 255);
		private readonly Alpha _fone = new Alpha("FONE_CONT", 255);
		private readonly Alpha _email = new Alpha("EMAIL_CONT", 255);
		/// <summary>
		/// Both authorization dates use the yyyyMMdd pattern. A date renders as a four-digit year,
		/// a two-digit month and a two-digit day, with no separators.
		/// </summary>
		private readonly NumericoDataComFormatacao _dataInicioAutorizacao = new NumericoDataComFormatacao("DT_INI_AUT", "yyyyMMdd");
		private readonly NumericoDataComFormatacao _dataFinalAutorizacao = new NumericoDataComFormatacao("DT_FIM_AUT", "yyyyMMdd");

		public Registro0600(IDIMPCargaDeDados dimpCargaDeDados): base("0600")
		{
			_dimpCargaDeDados = dimpCargaDeDados;
			// Lines end with CR LF, as in every record of this block.
			NewLineCharacter = "\r\n";

			AdicionarCampos();
		}

		private void AdicionarCampos()
		{
			AddField(_tipoAutorizacao);
			AddField(_cnpj);
			AddField(_existeTransacao);
			AddField(_nomeFantasia);
			AddField(_endereco);
			AddField(_cep);
			AddField(_codigoMunicipo);
			AddField(_uf);
			AddField(_nomeResponsavel);
			AddField(_fone);
			AddField(_email);
			AddField(_dataInicioAutorizacao);
			AddField(_dataFinalAutorizacao);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			// An empty DIMPRegistros0600 list produces no line at all.
			foreach (var registroDimp in _dimpCargaDeDados.DIMPEscrituracao.DIMPRegistros0600)
			{
				_tipoAutorizacao.Value = registroDimp.TipoAutorizacao;
				_cnpj.Value = registroDimp.CNPJ;
				_existeTransacao.Value = registroDimp.ExisteTransacoes;
				_nomeFantasia.Value = registroDimp.NomeFantasia;
				_endereco.Value = registroDimp.Endereco;
				_cep.Value = registroDimp.CEP;
				_codigoMunicipo.Value = registroDimp.CodigoMunicipio;
				_uf.Value = registroDimp.UF;
				_nomeResponsavel.Value = registroDimp.NomeResponsavel;
				_fone.Value = registroDimp.Fone;
				_email.Value = registroDimp.Email;
				_dataInicioAutorizacao.Value = registroDimp.DataInicialAutorizacao;
				_dataFinalAutorizacao.Value = registroDimp.DataFinalAutorizacao;
				
				AppendLine(stringBuilder);
			}			
		}
	}
}
