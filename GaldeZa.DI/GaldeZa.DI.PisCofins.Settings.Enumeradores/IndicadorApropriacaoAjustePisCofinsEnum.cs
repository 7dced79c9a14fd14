/*
 * Says which of the PIS/Pasep and Cofins contributions an adjustment applies to. The codes are 1
 * for both, 2 for PIS only and 3 for Cofins only.
 */
using System.ComponentModel;

namespace GaldeZa.DI.PisCofins.Settings.Enumeradores
{
    public enum IndicadorApropriacaoAjustePisCofinsEnum
    {
        [Description("Referente ao PIS/Pasep e a Cofins")]
        ReferentePisECofins = 1,
        [Description("Referente unicamente ao PIS/Pasep")]
        ReferentePis = 2,
        [Description("Referente unicamente à Cofins")]
        ReferenteCofins = 3
    }
}
