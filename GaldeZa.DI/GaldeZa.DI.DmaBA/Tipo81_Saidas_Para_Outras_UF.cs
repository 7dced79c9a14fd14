/*
 * Assembles the DMA-BA records with codes 81 to 88. Each record takes the movements in
 * ParametroDmaBa.Movimentos whose CFOP is in its own CfopsDma list and totals their ICMS base,
 * exempt or non-taxed, and other amounts. Records 81 to 86 keep only interstate outputs, with 81
 * further limited by CstSuspensao, and write one line holding the totals of all matching
 * movements. Records 87 and 88 keep only exports, with 88 further limited by CstIsentas, and write
 * one line per Estado in ascending order. Every class registers its three field objects once in
 * the constructor and reassigns their Value on each Append before AppendLine; when nothing
 * matches, Append writes no line.
 */
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using Obberel.Framework;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DmaBA
{
    /// <summary>
    /// Record 81 differs from 82 to 86 only by the extra CstSuspensao filter; all matching
    /// interstate movements, whatever their state, are folded into a single line.
    /// </summary>
    public class Tipo81_Saidas_Para_Outras_UF : RegistroDmaBaWithDefaults
    {
        /// <summary>
        /// Each field object is created once per record instance and keeps the last value Append
        /// assigned to it; the three fields share identical constructor settings and differ only in
        /// name.
        /// </summary>
        private readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, true, true, 2, true);

        /// <summary>
        /// The string passed to the base is the record code; AddFields runs here so the fields are
        /// registered before any Append can fill them.
        /// </summary>
        public Tipo81_Saidas_Para_Outras_UF() : base("81")
        {
            AddFields();
        }

        private void AddFields()
        {
            // Registration order is base, then exempt or non-taxed, then other, and every class in
            // this file repeats that same order.
            AddField(_valorIcmsBaseCalculo);
            AddField(_valorIcmsIsentasNaoTribt);
            AddField(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The filters apply in sequence: CFOP list, then interstate outputs, then
            // CstSuspensao; ToList materializes the result once so the emptiness check and the
            // three sums do not each re-run the whole chain.
            var movimentos = ParametroDmaBa.Movimentos
                .SomenteComCfops(CfopsDma.cfopsSaidasOutras81)
                .SomenteSaidasInterestaduais()
                .CstSuspensao()
                .ToList();

            // With no matching movement no record 81 line is written at all, rather than a line of
            // zeros, and the fields keep whatever values they held before.
            if (movimentos.Count == 0)
                return;

            // Each sum spans every matching movement, so BaseIcms values of 100.00 and 50.50 give
            // 150.50 in VL_ICMS_BC.
            _valorIcmsBaseCalculo.Value = movimentos.Sum(c => c.BaseIcms);
            _valorIcmsIsentasNaoTribt.Value = movimentos.Sum(c => c.ValorIcsmIsentas);
            _valorOutras.Value = movimentos.Sum(c => c.ValorIcmsOutras);


            // The three values must be assigned before this call, because it is the only point
            // where the record line is appended.
            AppendLine(stringBuilder);
        }
    }

    /// <summary>
    /// Record 82 uses its own CFOP list with the interstate filter only and no CST restriction.
    /// </summary>
    public class Tipo82_Saidas_Para_Outras_UF : RegistroDmaBaWithDefaults
    {
        private readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, true, true, 2, true);

        public Tipo82_Saidas_Para_Outras_UF() : base("82")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorIcmsBaseCalculo);
            AddField(_valorIcmsIsentasNaoTribt);
            AddField(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Unlike record 81, no CST filter applies, so every interstate movement with a listed
            // CFOP is counted.
            var movimentos = ParametroDmaBa.Movimentos
                .SomenteComCfops(CfopsDma.cfopsSaidasOutras82)
                .SomenteSaidasInterestaduais()
                .ToList();

            if (movimentos.Count == 0)
                return;

            _valorIcmsBaseCalculo.Value = movimentos.Sum(c => c.BaseIcms);
            _valorIcmsIsentasNaoTribt.Value = movimentos.Sum(c => c.ValorIcsmIsentas);
            _valorOutras.Value = movimentos.Sum(c => c.ValorIcmsOutras);


            AppendLine(stringBuilder);
        }
    }

    /// <summary>
    /// Record 83 repeats the record 82 pattern with the cfopsSaidasOutras83 list.
    /// </summary>
    public class Tipo83_Saidas_Para_Outras_UF : RegistroDmaBaWithDefaults
    {
        private readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, true, true, 2, true);

        public Tipo83_Saidas_Para_Outras_UF() : base("83")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorIcmsBaseCalculo);
            AddField(_valorIcmsIsentasNaoTribt);
            AddField(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = ParametroDmaBa.Movimentos
                .SomenteComCfops(CfopsDma.cfopsSaidasOutras83)
                .SomenteSaidasInterestaduais()
                .ToList();

            if (movimentos.Count == 0)
                return;

            _valorIcmsBaseCalculo.Value = movimentos.Sum(c => c.BaseIcms);
            _valorIcmsIsentasNaoTribt.Value = movimentos.Sum(c => c.ValorIcsmIsentas);
            _valorOutras.Value = movimentos.Sum(c => c.ValorIcmsOutras);


            AppendLine(stringBuilder);
        }
    }

    /// <summary>
    /// Record 84 repeats the record 82 pattern with the cfopsSaidasOutras84 list.
    /// </summary>
    public class Tipo84_Saidas_Para_Outras_UF : RegistroDmaBaWithDefaults
    {
        private readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, true, true, 2, true);

        public Tipo84_Saidas_Para_Outras_UF() : base("84")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorIcmsBaseCalculo);
            AddField(_valorIcmsIsentasNaoTribt);
            AddField(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = ParametroDmaBa.Movimentos
                .SomenteComCfops(CfopsDma.cfopsSaidasOutras84)
                .SomenteSaidasInterestaduais()
                .ToList();

            if (movimentos.Count == 0)
                return;

            _valorIcmsBaseCalculo.Value = movimentos.Sum(c => c.BaseIcms);
            _valorIcmsIsentasNaoTribt.Value = movimentos.Sum(c => c.ValorIcsmIsentas);
            _valorOutras.Value = movimentos.Sum(c => c.ValorIcmsOutras);

            // One line per call, however many states the summed movements came from.
            AppendLine(stringBuilder);
        }
    }

    /// <summary>
    /// Record 85 repeats the record 82 pattern with the cfopsSaidasOutras85 list.
    /// </summary>
    public class Tipo85_Saidas_Para_Outras_UF : RegistroDmaBaWithDefaults
    {
        private readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, true, true, 2, true);

        public Tipo85_Saidas_Para_Outras_UF() : base("85")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorIcmsBaseCalculo);
            AddField(_valorIcmsIsentasNaoTribt);
            AddField(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = ParametroDmaBa.Movimentos
                .SomenteComCfops(CfopsDma.cfopsSaidasOutras85)
                .SomenteSaidasInterestaduais()
                .ToList();

            if (movimentos.Count == 0)
                return;

            _valorIcmsBaseCalculo.Value = movimentos.Sum(c => c.BaseIcms);
            _valorIcmsIsentasNaoTribt.Value = movimentos.Sum(c => c.ValorIcsmIsentas);
            _valorOutras.Value = movimentos.Sum(c => c.ValorIcmsOutras);


            AppendLine(stringBuilder);
        }
    }

    /// <summary>
    /// Record 86 repeats the record 82 pattern with the cfopsSaidasOutras86 list.
    /// </summary>
    public class Tipo86_Saidas_Para_Outras_UF : RegistroDmaBaWithDefaults
    {
        private readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, true, true, 2, true);

        public Tipo86_Saidas_Para_Outras_UF() : base("86")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorIcmsBaseCalculo);
            AddField(_valorIcmsIsentasNaoTribt);
            AddField(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = ParametroDmaBa.Movimentos
                .SomenteComCfops(CfopsDma.cfopsSaidasOutras86)
                .SomenteSaidasInterestaduais()
                .ToList();

            if (movimentos.Count == 0)
                return;

            _valorIcmsBaseCalculo.Value = movimentos.Sum(c => c.BaseIcms);
            _valorIcmsIsentasNaoTribt.Value = movimentos.Sum(c => c.ValorIcsmIsentas);
            _valorOutras.Value = movimentos.Sum(c => c.ValorIcmsOutras);


            AppendLine(stringBuilder);
        }
    }

    /// <summary>
    /// Record 87 covers exports and, unlike records 81 to 86, emits a separate line for each
    /// Estado.
    /// </summary>
    public class Tipo87_Saidas_Para_Exterior : RegistroDmaBaWithDefaults
    {
        private readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, true, true, 2, true);

        public Tipo87_Saidas_Para_Exterior() : base("87")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorIcmsBaseCalculo);
            AddField(_valorIcmsIsentasNaoTribt);
            AddField(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // SomenteExportacao takes the place of the interstate filter used by records 81 to 86;
            // no CST filter applies here.
            var movimentos = ParametroDmaBa.Movimentos
                .SomenteComCfops(CfopsDma.cfopsSaidasExterior87)
                .SomenteExportacao()
                .ToList();

            if (movimentos.Count == 0)
                return;

            // Grouping by Estado and ordering by the key gives one line per state in ascending
            // order: movements from SP, RJ and SP yield an RJ line with one movement's totals,
            // then an SP line with the totals of two.
            foreach (var item in movimentos.GroupBy(c => new { c.Estado }).OrderBy(c => c.Key.Estado))
            {
                if (item.IsEmpty())
                    continue;

                // The same three fields are overwritten for each group, so each line carries only
                // that state's totals.
                _valorIcmsBaseCalculo.Value = item.Sum(c => c.BaseIcms);
                _valorIcmsIsentasNaoTribt.Value = item.Sum(c => c.ValorIcsmIsentas);
                _valorOutras.Value = item.Sum(c => c.ValorIcmsOutras);

                // Called once per group, so each state's line is appended here right after its
                // totals are set.
                AppendLine(stringBuilder);
            }
        }
    }

    /// <summary>
    /// Record 88 matches record 87 but narrows the export movements further with CstIsentas.
    /// </summary>
    public class Tipo88_Saidas_Para_Exterior : RegistroDmaBaWithDefaults
    {
        private readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, true, true, 2, true);

        public Tipo88_Saidas_Para_Exterior() : base("88")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorIcmsBaseCalculo);
            AddField(_valorIcmsIsentasNaoTribt);
            AddField(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // CstIsentas runs after the export filter; the chain is materialized once so the check
            // and the grouping below share one result.
            var movimentos = ParametroDmaBa.Movimentos
                .SomenteComCfops(CfopsDma.cfopsSaidasExterior88)
                .SomenteExportacao()
                .CstIsentas()
                .ToList();

            if (movimentos.Count == 0)
                return;

            // Same per-state grouping and ascending Estado order as record 87.
            foreach (var item in movimentos.GroupBy(c => new { c.Estado }).OrderBy(c => c.Key.Estado))
            {
                if (item.IsEmpty())
                    continue;

                // Totals are computed per group only, never across states.
                _valorIcmsBaseCalculo.Value = item.Sum(c => c.BaseIcms);
                _valorIcmsIsentasNaoTribt.Value = item.Sum(c => c.ValorIcsmIsentas);
                _valorOutras.Value = item.Sum(c => c.ValorIcmsOutras);


                AppendLine(stringBuilder);
            }
        }
    }
}
