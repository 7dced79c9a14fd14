/*
 * Writes one line with the yearly sum of BaseIr for receipts with zero TotalIr and natureza code
 * "12001", or writes nothing when that sum is zero. Output comes through the overload taking
 * receitas; the params overload is empty.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    public class RendimentosIsentosAnuais : RegistroDirf, IRegistroMovimentoDirf
	{
		#region Fields
		private List<MovimentoDirf> _listReceitas;
		private readonly Alpha _registro = new Alpha("RIL96", 6);

		private readonly NumericoRegistroDirf _valorPagoAno = new NumericoRegistroDirf("ValorPagoAno", 13, true, true, 2);
		#endregion
		public RendimentosIsentosAnuais()
		{
			_registro.Value = "RIL96";
			AddFields();
		}

		private void AddFields()
		{
			AddField<Alpha>(_registro);
			AddField<NumericoRegistroDirf>(_valorPagoAno);
		}

		public override void Append(IStringBuilder stringBuilder)
		{
			// Reads the list stored by the receitas overload and sums across it without regard to
			// month.
			var total = _listReceitas.Where(c => c.TotalIr == decimal.Zero && c.CodigoNatureza == "12001").Sum(c => c.BaseIr);

			// A zero total writes no line. This happens when no receipt matches, or when the
			// matching amounts cancel out.
			if (total == decimal.Zero)
			{
				return;
			}

			_valorPagoAno.Value = total;

			AppendLine(stringBuilder);
		}

		public void Append(IStringBuilder stringBuilder, List<MovimentoDirf> receitas)
		{
			_listReceitas = receitas;
			Append(stringBuilder);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] parametro)
		{
		}
	}
}
