/*
 * Writes one 0105 line for each item in the list that the parent passes in slot 0 of its argument
 * array. The field set depends on the declaration version. Versions listed in
 * ConstantesDIMP.VersaoAnterior get CNPJ, NOME and QTD, and any other version also gets VALOR.
 */
using System.Collections.Generic;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco0
{
	public class Registro0105 : Registro, IRegistroFilho
	{
		private readonly IDIMPCargaDeDados _dimpCargaDeDados;

		private readonly Alpha _cnpj = new Alpha("CNPJ", 255, false, true);
		private readonly Alpha _nome = new Alpha("NOME", 255, false, true);
		private readonly Numerico _quantidade = new Numerico("QTD", 10, true);
		private readonly Numerico _valor = new Numerico("VALOR", 18, true);


		public Registro0105(IDIMPCargaDeDados dimpCargaDeDados): base("0105")
		{
			_dimpCargaDeDados = dimpCargaDeDados;
			NewLineCharacter = "\r\n";

			AdicionarCampos();
		}

		private void AdicionarCampos()
		{
			// The version is read once, in the constructor, so the data must already be loaded
			// when this record is built.
			if (ConstantesDIMP.VersaoAnterior.Contains(_dimpCargaDeDados.DIMPEscrituracao.CodigoVersao))
			{
				LayoutAnterior();
				return;
			}

			Layout10();
		}

		private void LayoutAnterior()
		{
			AddField(_cnpj);
			AddField(_nome);
			AddField(_quantidade);			
		}

		private void Layout10()
		{
			AddField(_cnpj);
			AddField(_nome);
			AddField(_quantidade);
			AddField(_valor);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			// If slot 0 is missing or holds another type, the cast yields null and nothing is
			// written. An empty list also writes nothing.
			var registrosDimp = chaveRegistroSuperior[0] as List<DIMPRegistro0105>;

			if (registrosDimp == null)
			{
				return;
			}

			foreach (var registroDimp in registrosDimp)
			{
				_cnpj.Value = registroDimp.CNPJ;
				_nome.Value = registroDimp.Nome;
				_quantidade.Value = registroDimp.Quantidade;
				_valor.Value = registroDimp.Valor;

				AppendLine(stringBuilder);	
			}
		}

		public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
		{
		}
	}
}
