/*
 * Writes one 0109 line for each provider item that the parent passes in slot 1 of its argument
 * array, using a single fixed layout and no data source of its own.
 */
using System.Collections.Generic;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco0
{
	public class Registro0109 : Registro, IRegistroFilho
	{
		private readonly Alpha _cnpj_provedor = new Alpha("CNPJ_PROVEDOR", 255, false, true);
		private readonly Alpha _nome = new Alpha("NOME", 255, false, true);
		private readonly Numerico _quantidade = new Numerico("QTD", 10, true);
		private readonly Numerico _valor_total = new Numerico("VALOR_TOTAL", 18, true);

		public Registro0109(): base("0109")
		{
			NewLineCharacter = "\r\n";
			AdicionarCampos();
		}

		private void AdicionarCampos()
		{
			AddField(_cnpj_provedor);
			AddField(_nome);
			AddField(_quantidade);
			AddField(_valor_total);
		}


		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			// Slot 1 is used because the parent puts the 0105 list at slot 0. A null or
			// differently typed value there is cast to null, and the method returns.
			var registrosDimp = chaveRegistroSuperior[1] as List<DIMPRegistro0109>;

			if (registrosDimp == null)
			{
				return;
			}

			foreach (var registroDimp in registrosDimp)
			{
				// The provider CNPJ goes through SomenteNumeros, while the other values are copied
				// as they are.
				_cnpj_provedor.Value = registroDimp.CNPJProvedor.SomenteNumeros();
				_nome.Value = registroDimp.Nome;
				_quantidade.Value = registroDimp.Quantidade;
				_valor_total.Value = registroDimp.Valor;

				AppendLine(stringBuilder);
			}
		}

		public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
		{
		}
	}
}
