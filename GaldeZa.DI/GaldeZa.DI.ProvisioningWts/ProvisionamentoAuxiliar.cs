/*
 * Carries the objects used together in one provisioning step (ProvisioningSbo, DocProvisionamento,
 * ProvisioningWt, the Linhas lines and a WtType) and turns the WtType grouping flags into grouping
 * keys and a yes/no grouping decision. WtType must be set before either method is called.
 */
using Obberel.DI.B1.Documents;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.ProvisioningWts
{
    public class ProvisionamentoAuxiliar
    {
        public ProvisioningSbo ProvisioningSbo { get; set; }
        public DocProvisionamento DocProvisionamento { get; set; }
        public ProvisioningWt ProvisioningWt { get; set; }
        public List<Line> Linhas { get; set; }
        public WtType WtType { get; set; }
        /// <summary>
        /// Builds the column names to group by, in a fixed order: CardCode, CardName, Project,
        /// AcctCode, then the five OcrCode columns. For example, with AgruparPn and
        /// AgruparPorProjeto on, it returns ["CardCode", "Project"]; with no flags set, the list is
        /// empty.
        /// </summary>
        public List<string> ObterChavesParaAgrupar()
        {
            var keys = new List<string>();

            if (WtType.AgruparPn)
            {
                keys.Add("CardCode");
            }

            // The AgruparPorFilial flag adds CardName as the key.
            if (WtType.AgruparPorFilial)
            {
                keys.Add("CardName");
            }

            if (WtType.AgruparPorProjeto)
            {
                keys.Add("Project");
            }

            if (WtType.AgruparPorContaContabil)
            {
                keys.Add("AcctCode");
            }

            if (WtType.AgruparPorCentroDeCustoLCM)
            {
                keys.AddRange(new[]
                {
                    "OcrCode",
                    "OcrCode2",
                    "OcrCode3",
                    "OcrCode4",
                    "OcrCode5"
                });
            }

            return keys;
        }

        /// <summary>
        /// Returns true when at least one of the five WtType grouping flags is on, so it is true
        /// exactly when ObterChavesParaAgrupar returns a non-empty list. The result comes from
        /// WtType alone.
        /// </summary>
        public bool DeveAgrupar(params bool[] flags)
        {
            return new[]
            {
                WtType.AgruparPorCentroDeCustoLCM, 
                WtType.AgruparPn, 
                WtType.AgruparPorProjeto, 
                WtType.AgruparPorContaContabil, 
                WtType.AgruparPorFilial
            }
            .Any(x => x);
        }
    }
}
