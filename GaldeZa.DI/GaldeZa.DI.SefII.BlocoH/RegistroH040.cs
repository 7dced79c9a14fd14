/*
 * Writes one H040 line for each distinct CodPropriedade, using the raw key as IND_POSSE and the
 * group's VlTotal sum as VL_SUB_POSSE. The params overload throws, so callers must use the list
 * overload.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedFiscal;
using System;
using System.Collections.Generic;
using System.Linq;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoH
{
	/// <summary>
	/// Registro criado pelo estado de Pernambuco
	/// </summary>
	public class RegistroH040 : Registro, IRegistroFilhoInventario
	{
		private readonly Campos.Numerico _indPosse = new Campos.Numerico("IND_POSSE", 1, true, false, 0);

		private readonly Campos.Numerico _valorSubPosse = new Campos.Numerico("VL_SUB_POSSE", 1, false, false, 2);

		public RegistroH040() : base("H040")
		{
			AddField();
		}

		private void AddField()
		{
			AddField(_indPosse);
			AddField(_valorSubPosse);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			throw new NotSupportedException();
		}

		public void Append(IStringBuilder stringBuilder, List<InventarioFiscalItem> inventarios)
		{
			var inventariosAgrupados = inventarios.GroupBy(c => c.CodPropriedade);

			foreach (var inventario in inventariosAgrupados)
			{
				_indPosse.Value = inventario.Key;
				_valorSubPosse.Value = inventario.Sum(c => c.VlTotal);
				AppendLine(stringBuilder);
			}
		}
	}
}
