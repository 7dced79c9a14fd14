/*
 * Writes C191 FCP totals for model 55 and 65 movements, with one candidate line per document and
 * ICMS CST. Each group sums ICMS and the three FCP amounts. It emits a line only when the FCP
 * total and the ICMS total are both positive, and then always hands the group to the child
 * records.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC191 : Registro, IRegistroMovimentoPai, IRegistroMovimentoFilho
    {
        //VL_FCP_OP      N   -   18, 2    OC  -  Valor total do FCP
        private readonly Numerico _valorFcpIcms = new Numerico("VL_FCP_OP", 18, scale: 2);
        //VL_FCP_ST      N   -   18, 2    OC  -  Valor total do FCP-ST
        private readonly Numerico _valorFcpIcmsSt = new Numerico("VL_FCP_ST", 18, scale: 2);
        //VL_FCP_RET     N   -   18, 2    OC  -  Valor total do FCP retido por ST
        private readonly Numerico _valorFcpIcmsStRetido = new Numerico("VL_FCP_RET", 18, scale: 2);

        public RegistroC191() : base("C191")
        {
            AddFields();
        }

        /// <summary>
        /// Not assigned in this class, so the caller must set it before the list overload of Append
        /// runs.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        private void AddFields()
        {
            AddField(_valorFcpIcms);
            AddField(_valorFcpIcmsSt);
            AddField(_valorFcpIcmsStRetido);
        }

        /// <summary>
        /// Empty; output comes only from the list overload.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public static readonly string[] ModelosRegistroC191 = new string[] { "55", "65" };

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var movimentosRegistro = movimentos.SomenteModelos(ModelosRegistroC191);

            foreach (var grp in movimentosRegistro.GroupBy(c => new { c.ObjType, c.DocEntry, c.CstIcms }))
            {
                var valorIcms = grp.Sum(c => c.ValorIcms);
                var valorFcpIcms = grp.Sum(c => c.ValorFcpIcms);
                var valorFcpIcmsSt = grp.Sum(c => c.ValorFcpIcmsSt);
                var valorFcpIcmsStRetido = grp.Sum(c => c.ValorFcpIcmsStRetido);

                // Example: FCP 0, FCP-ST 0, retained FCP 5 and ICMS 100 emits a line; the same FCP
                // amounts with ICMS 0 emit none.
                if ((valorFcpIcms + valorFcpIcmsSt + valorFcpIcmsStRetido) > 0 && valorIcms > 0)
                {
                    _valorFcpIcms.Value = valorFcpIcms;
                    _valorFcpIcmsSt.Value = valorFcpIcmsSt;
                    _valorFcpIcmsStRetido.Value = valorFcpIcmsStRetido;

                    AppendLine(stringBuilder);
                }
                // Runs for every group, including those that emitted no C191 line.
                RegistroFilhos.Append(stringBuilder, grp);
            }
        }
    }
}
