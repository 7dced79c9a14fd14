/*
 * Writes one line of monthly exempt income totals. It is called through the params overload with
 * an establishment and a list of exempt movements. Each month field gets the sum of Rendimento for
 * movements in that calendar month whose EntidadeId equals the establishment's Codigo and whose
 * ImpostoRetido is exactly zero. It has no child records, and its other two overloads write
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    /// <summary>
    /// Called with parametro[0] as the establishment and parametro[1] as a List of
    /// DirfMovimentoIsento.
    /// </summary>
    public class RegistroLucrosDividendosSCPSocio : RegistroDirf, IRegistroMovimentoDirf
	{
		#region Fields
		private readonly Alpha _registro = new Alpha("RISCP", 5, false, false);

		private readonly NumericoRegistroDirf _janeiro = new NumericoRegistroDirf("Janeiro", 13, true, true, 2);

		private readonly NumericoRegistroDirf _fevereiro = new NumericoRegistroDirf("Fevereiro", 13, true, true, 2);

		private readonly NumericoRegistroDirf _marco = new NumericoRegistroDirf("Março", 13, true, true, 2);

		private readonly NumericoRegistroDirf _abril = new NumericoRegistroDirf("Abril", 13, true, true, 2);

		private readonly NumericoRegistroDirf _maio = new NumericoRegistroDirf("Maio", 13, true, true, 2);

		private readonly NumericoRegistroDirf _junho = new NumericoRegistroDirf("Junho", 13, true, true, 2);

		private readonly NumericoRegistroDirf _julho = new NumericoRegistroDirf("Julho", 13, true, true, 2);

		private readonly NumericoRegistroDirf _agosto = new NumericoRegistroDirf("Agosto", 13, true, true, 2);

		private readonly NumericoRegistroDirf _setembro = new NumericoRegistroDirf("Setembro", 13, true, true, 2);

		private readonly NumericoRegistroDirf _outubro = new NumericoRegistroDirf("Outubro", 13, true, true, 2);

		private readonly NumericoRegistroDirf _novembro = new NumericoRegistroDirf("Novembro", 13, true, true, 2);

		private readonly NumericoRegistroDirf _dezembro = new NumericoRegistroDirf("Dezembro", 13, true, true, 2);

		private readonly NumericoRegistroDirf _decimo = new NumericoRegistroDirf("Decimo", 13, true, true, 2);
		#endregion
		public RegistroLucrosDividendosSCPSocio()
		{
			_registro.Value = "RISCP";
			AddFields();
		}

		private void AddFields()
		{
			AddField<Alpha>(_registro);

			AddField<NumericoRegistroDirf>(_janeiro);
			AddField<NumericoRegistroDirf>(_fevereiro);
			AddField<NumericoRegistroDirf>(_marco);
			AddField<NumericoRegistroDirf>(_abril);
			AddField<NumericoRegistroDirf>(_maio);
			AddField<NumericoRegistroDirf>(_junho);
			AddField<NumericoRegistroDirf>(_julho);
			AddField<NumericoRegistroDirf>(_agosto);
			AddField<NumericoRegistroDirf>(_setembro);
			AddField<NumericoRegistroDirf>(_outubro);
			AddField<NumericoRegistroDirf>(_novembro);
			AddField<NumericoRegistroDirf>(_dezembro);
			AddField<NumericoRegistroDirf>(_decimo);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] parametro)
		{
			Estabelecimento estabelecimento = parametro[0] as Estabelecimento;
			List<DirfMovimentoIsento> movimentoIsento = parametro[1] as List<DirfMovimentoIsento>;

			// Only a null list stops output. An empty list still writes a line in which every
			// month is zero.
			if (movimentoIsento == null)
			{
				return;
			}

			// Movements are matched on Mes.Month alone, and each call scans the whole list again.
			// Example: in March, movements of 100.00 and 50.00 with zero retained tax, plus one of
			// 80.00 with 12.00 retained, give March = 150.00.
			Func<int, decimal> somaRendimentosMes = mes => movimentoIsento.Where(c => c.Mes.Month == mes && c.EntidadeId == estabelecimento.Codigo && c.ImpostoRetido == decimal.Zero).Sum(c => c.Rendimento);

			_janeiro.Value = somaRendimentosMes(1);
			_fevereiro.Value = somaRendimentosMes(2);
			_marco.Value = somaRendimentosMes(3);
			_abril.Value = somaRendimentosMes(4);
			_maio.Value = somaRendimentosMes(5);
			_junho.Value = somaRendimentosMes(6);
			_julho.Value = somaRendimentosMes(7);
			_agosto.Value = somaRendimentosMes(8);
			_setembro.Value = somaRendimentosMes(9);
			_outubro.Value = somaRendimentosMes(10);
			_novembro.Value = somaRendimentosMes(11);
			_dezembro.Value = somaRendimentosMes(12);

			// All twelve month fields are assigned before this call, because the field objects
			// keep their values from earlier calls.
			AppendLine(stringBuilder);
		}

		/// <summary>
		/// The receitas list is ignored; this forwards to the empty overload below.
		/// </summary>
		public void Append(IStringBuilder stringBuilder, List<MovimentoDirf> receitas)
			=> Append(stringBuilder);

		public override void Append(IStringBuilder stringBuilder)
		{
		}
	}
}
