/*
 * Writes SPED E250 lines, one per ICMS ST obligation, for the state held in the second element of
 * the parent key (its UF and Valor are read dynamically). Append picks a path by that state. For
 * MG, the special-regime adjustments are subtracted from the first matching detail and written as
 * a line of their own. For other states, each detail with a positive amount gets one line. The
 * nine field objects are shared by all paths, and every path sets each of them before AppendLine,
 * so no value carries over from one line to the next.
 */
using System;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    public class RegistroE250 : Registro
    {
        /// <summary>
        /// Source of the detail rows, the adjustment entries, the adjustment settings and the
        /// period start used by every path.
        /// </summary>
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha       COD_OR    = new Alpha("COD_OR", 3);
        private readonly Numerico    VL_OR     = new Numerico("VL_OR", 18, false, false, 2);
        private readonly NumericoData DT_VCTO   = new NumericoData("DT_VCTO", true);
        private readonly Alpha       COD_REC   = new Alpha("COD_REC", 255);
        private readonly Alpha       NUM_PROC  = new Alpha("NUM_PROC", 15);
        private readonly Alpha       IND_PROC  = new Alpha("IND_PROC", 1);
        private readonly Alpha       PROC      = new Alpha("PROC", 255);
        private readonly Alpha       TXT_COMPL = new Alpha("TXT_COMPL", 255);
        private readonly NumericoPeriodo MES_REF = new NumericoPeriodo("NumericoPeriodo", true);

        /// <summary>
        /// The constructor registers the fields, so they are in place before any Append call.
        /// </summary>
        public RegistroE250(IFiscalStore fiscalStore) : base("E250")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }
        private void AddFields()
        {
            AddField(COD_OR);
            AddField(VL_OR);
            AddField(DT_VCTO);
            AddField(COD_REC);
            AddField(NUM_PROC);
            AddField(IND_PROC);
            AddField(PROC);
            AddField(TXT_COMPL);
            AddField(MES_REF);
        }

        /// <summary>
        /// chaveRegistroSuperior needs at least two elements, and the second must expose UF. The
        /// comparison with "MG" is exact and case-sensitive.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (((dynamic)chaveRegistroSuperior[1]).UF.ToString().Equals("MG"))
            {
                GerarObrigacaoIcmsStRecolherMG(stringBuilder, chaveRegistroSuperior);
            }
            else
            {
                GerarObrigacaoAjusteRegimeEspecialDemaisEstados(stringBuilder, chaveRegistroSuperior);
            }
        }

        private void GerarObrigacaoIcmsStRecolherMG(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var uf = ((dynamic)chaveRegistroSuperior[1]).UF.ToString();

            var valorRecolher = ((dynamic)chaveRegistroSuperior[1]).Valor;
            var ajusteGerado = false;
            // ajusteGerado makes the adjustment sum count only once. The first matching detail has
            // it subtracted and writes the adjustment line. Later details pass 0 and are written
            // at full value. With no matching detail, nothing is written, not even the adjustment.
            foreach (var apuracaoDetalhe in _fiscalStore.ResumoApuracaoIcmsStDetalhe.Where(c => c.UF == uf))
            {
                // Example: a detail ValorRecolher of 1000 with adjustments summing to 300 gives a
                // line of 700, then an adjustment line of 300. With adjustments of 1200, the
                // detail line is skipped (1000 - 1200 = -200) but the adjustment line of 1200 is
                // still written.
                GerarObrigacaoICMSST(stringBuilder, apuracaoDetalhe, ajusteGerado ? 0m : _fiscalStore.AJustesRegimeEspecialICMSST.Sum(c => c.Valor));
                if (!ajusteGerado)
                {
                    GerarObrigacaoAjusteRegimeEspecialICMSST(stringBuilder, apuracaoDetalhe);
                    ajusteGerado = true;
                }
            }
        }

        private void GerarObrigacaoAjusteRegimeEspecialICMSST(IStringBuilder stringBuilder, ApuracaoPeriodoDetalhe apuracaoDetalhe)
        {
            var valorEspecialICMSST = _fiscalStore.AJustesRegimeEspecialICMSST.Sum(c => c.Valor);
            // A zero or negative adjustment sum writes no line.
            if (valorEspecialICMSST <= 0)
            {
                return;
            }
            var diasVencimento = _fiscalStore.MovimentoAjusteICMSSTRegimeEspecial.DiasVencimento;
            var mesSeguinte = _fiscalStore.DataInicio.AddMonths(1);
            // The configured due day is used only when it is from 1 to 31. It is placed in the
            // month after DataInicio and clamped to that month's length: day 31 with a following
            // February in a leap year gives day 29. Otherwise the detail's own due date applies.
            var dataVencimento = (diasVencimento > 0 & diasVencimento <= 31) ? new DateTime(mesSeguinte.Year, mesSeguinte.Month, Math.Min(diasVencimento, DateTime.DaysInMonth(mesSeguinte.Year, mesSeguinte.Month))) : apuracaoDetalhe.DataVencimentoObrigacao;

            COD_OR.Value = _fiscalStore.MovimentoAjusteICMSSTRegimeEspecial.CodigoObrigacao;
            VL_OR.Value = valorEspecialICMSST;
            DT_VCTO.Value = dataVencimento;
            COD_REC.Value = _fiscalStore.MovimentoAjusteICMSSTRegimeEspecial.CodigoReceita;
            NUM_PROC.Value = _fiscalStore.MovimentoAjusteICMSSTRegimeEspecial.NumeroProcesso;
            IND_PROC.Value = _fiscalStore.MovimentoAjusteICMSSTRegimeEspecial.OrigemProcesso;
            PROC.Value = _fiscalStore.MovimentoAjusteICMSSTRegimeEspecial.DescricaoProcesso;
            TXT_COMPL.Value = _fiscalStore.MovimentoAjusteICMSSTRegimeEspecial.Complemento;
            MES_REF.Value = _fiscalStore.DataInicio;

            AppendLine(stringBuilder);
        }

        private void GerarObrigacaoICMSST(IStringBuilder stringBuilder, ApuracaoPeriodoDetalhe apuracaoDetalhe, decimal valorEspecialICMSST)
        {
            // The detail line is skipped when the amount left after the subtraction is zero or
            // negative.
            var valorIcmsST = apuracaoDetalhe.ValorRecolher - valorEspecialICMSST;
            if (valorIcmsST <= 0)
            {
                return;
            }
            COD_OR.Value = apuracaoDetalhe.CodigoObrigacao;
            VL_OR.Value = valorIcmsST;
            DT_VCTO.Value = apuracaoDetalhe.DataVencimentoObrigacao;
            COD_REC.Value = apuracaoDetalhe.CodigoReceita;
            NUM_PROC.Value = apuracaoDetalhe.NumeroProcesso;
            IND_PROC.Value = apuracaoDetalhe.OrigemProcesso;
            PROC.Value = apuracaoDetalhe.DescricaoProcesso;
            TXT_COMPL.Value = apuracaoDetalhe.Complemento;
            MES_REF.Value = _fiscalStore.DataInicio;

            AppendLine(stringBuilder);
        }

        private void GerarObrigacaoAjusteRegimeEspecialDemaisEstados(IStringBuilder stringBuilder,  params object[] chaveRegistroSuperior)
        {
            var uf = ((dynamic)chaveRegistroSuperior[1]).UF;
            var valorRecolher = ((dynamic)chaveRegistroSuperior[1]).Valor;
            var valoresRecolher = _fiscalStore.ResumoApuracaoIcmsStDetalhe.Where(c => c.UF == uf);
            foreach (var apuracaoDetalhe in valoresRecolher)
            {
                // Details with zero or negative amounts are skipped. Unlike the MG path, nothing
                // is subtracted here and no adjustment line is written.
                if (apuracaoDetalhe.ValorRecolher <= 0)
                {
                    continue;
                }
                COD_OR.Value = apuracaoDetalhe.CodigoObrigacao;
                VL_OR.Value = apuracaoDetalhe.ValorRecolher;
                DT_VCTO.Value = apuracaoDetalhe.DataVencimentoObrigacao;
                COD_REC.Value = apuracaoDetalhe.CodigoReceita;
                NUM_PROC.Value = apuracaoDetalhe.NumeroProcesso;
                IND_PROC.Value = apuracaoDetalhe.OrigemProcesso;
                PROC.Value = apuracaoDetalhe.DescricaoProcesso;
                TXT_COMPL.Value = apuracaoDetalhe.Complemento;
                MES_REF.Value = _fiscalStore.DataInicio;

                AppendLine(stringBuilder);
            }
        }
    }
}
