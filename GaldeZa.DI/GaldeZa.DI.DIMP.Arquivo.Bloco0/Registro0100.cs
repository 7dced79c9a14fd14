/*
 * Writes one 0100 line for each client entry in the loaded DIMP data, and after each one lets
 * every child record write its own lines for that client. The constructor stores the data source
 * and the child list, adds each child to the inherited Registros collection, and registers the
 * thirteen fields. Append copies the client's values into the shared field objects and emits the
 * line. It then passes the client's 0105 and 0109 lists to each child in one array.
 */
using System.Collections.Generic;
using System.Linq;

using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco0
{
	public class Registro0100 : Registro
	{
		private readonly IDIMPCargaDeDados _dimpCargaDeDados;
		private readonly List<IRegistroFilho> _registrosFilhos;

		private readonly Alpha _codCliente = new Alpha("COD_CLIENTE", 255, false, false);
		private readonly Alpha _cnpj = new Alpha("CNPJ", 14);
		private readonly Alpha _cpf = new Alpha("CPF", 11);
		private readonly Alpha _nomeFantasia = new Alpha("N_FANT", 255);
		private readonly Alpha _endececo = new Alpha("END", 255);
		private readonly Alpha _cep = new Alpha("CEP", 8);
		private readonly Alpha _codMunicipio = new Alpha("COD_MUN", 7);
		private readonly Alpha _uf = new Alpha("UF", 2);
		private readonly Alpha _nomeResposavel = new Alpha("NOME_RESP", 255);
		private readonly Alpha _fone = new Alpha("FONE_CONT", 255);
		private readonly Alpha _email = new Alpha("EMAIL_CONT", 255);
		private readonly NumericoDataComFormatacao _dataCredenciamento = new NumericoDataComFormatacao("DT_CREDEN", "yyyyMMdd");
		private readonly Numerico _indicadorOperacao = new Numerico("IND_SUB", 1, true);

		public Registro0100(IDIMPCargaDeDados dimpCargaDeDados, List<IRegistroFilho> registrosFilhos): base("0100")
		{
			_dimpCargaDeDados = dimpCargaDeDados;

			NewLineCharacter = "\r\n";

			_registrosFilhos = registrosFilhos;
			registrosFilhos.ForEach(c => Registros.Add(c));

			AdicionarCampos();
		}

		private void AdicionarCampos()
		{
			AddField(_codCliente);
			AddField(_cnpj);
			AddField(_cpf);			
			AddField(_nomeFantasia);
			AddField(_endececo);
			AddField(_cep);
			AddField(_codMunicipio);
			AddField(_uf);
			AddField(_nomeResposavel);
			AddField(_fone);
			AddField(_email);
			AddField(_dataCredenciamento);
			AddField(_indicadorOperacao);
		}

		/// <summary>
		/// The chaveRegistroSuperior argument is not read, because the rows come from the loaded
		/// data. If DIMPRegistros0100 is empty, no line is written and no child is called.
		/// </summary>
		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			foreach (var registroDimp in _dimpCargaDeDados.DIMPEscrituracao.DIMPRegistros0100)
			{
				_codCliente.Value = registroDimp.CodigoCliente;
				_cnpj.Value = registroDimp.CNPJ;
				_cpf.Value = registroDimp.CPF;				
				_nomeFantasia.Value = registroDimp.NomeFantasia;
				_endececo.Value = registroDimp.Endereco;
				_cep.Value = registroDimp.CEP;
				_codMunicipio.Value = registroDimp.CodigoMunicipio;
				_uf.Value = registroDimp.UF;
				_nomeResposavel.Value = registroDimp.NomeResponsavel;
				_fone.Value = registroDimp.Fone;
				_email.Value = registroDimp.Email;
				_dataCredenciamento.Value = registroDimp.DataCredenciamento;
				_indicadorOperacao.Value = registroDimp.IndicadorOperacaoComercialPagamento;
				
				// The parent line is written before its children so that their lines follow it.
				// The same field objects are reused for every client, so each pass overwrites the
				// previous values.
				AppendLine(stringBuilder);
				
				// Array position is the contract with the children: Registro0105 reads index 0 and
				// Registro0109 reads index 1, so the two lists must stay in this order. Children
				// run in list order, and each writes all of its lines before the next child
				// starts.
				foreach (var registro in _registrosFilhos)
				{
					((IRegistro)registro).Append(stringBuilder, new object[] { registroDimp.DIMPRegistros0105, registroDimp.DIMPRegistros0109 });
				}
			}
		}
	}
}
