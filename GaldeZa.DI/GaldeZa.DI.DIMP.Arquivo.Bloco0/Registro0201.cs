/*
 * Writes one 0201 line, holding only COD_CLIENTE, for each item in the list that the parent record
 * passes in slot 0 of its argument array.
 */
using System.Collections.Generic;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco0
{
	public class Registro0201 : Registro, IRegistroFilho
	{
		private readonly IDIMPCargaDeDados _dimpCargaDeDados;

		private readonly Alpha _codigoCliente = new Alpha("COD_CLIENTE", 255, false, false);

		public Registro0201(IDIMPCargaDeDados dimpCargaDeDados): base("0201")
		{
			_dimpCargaDeDados = dimpCargaDeDados;
			NewLineCharacter = "\r\n";

			AdicionarCampos();
		}

		private void AdicionarCampos()
		{
			AddField(_codigoCliente);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			// If slot 0 is null or is not a List<DIMPRegistro0201>, the cast gives null and no
			// line is written. The stored data source is not read here.
			var registrosDimp = chaveRegistroSuperior[0] as List<DIMPRegistro0201>;

			if (registrosDimp == null)
			{
				return;
			}

			foreach (var registroDimp in registrosDimp)
			{
				_codigoCliente.Value = registroDimp.CodigoCliente;

				AppendLine(stringBuilder);
			}
		}

		public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
		{
		}
	}
}
