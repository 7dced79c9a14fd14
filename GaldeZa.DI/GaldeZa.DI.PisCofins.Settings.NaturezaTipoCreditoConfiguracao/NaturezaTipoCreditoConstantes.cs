/*
 * Maps the four register codes F100, F120, F130 and F150 to display labels. Because the keys are
 * typed object, a lookup matches only when it passes an equal string.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao
{
    public static class NaturezaTipoCreditoConstantes
    {
        public static Dictionary<object, string> RegistrosComfiguracao = new Dictionary<object, string>
        {
            {"F100", "Registro F100"},
            {"F120", "Registro F120"},
            {"F130", "Registro F130"},
            {"F150", "Registro F150"},
        };
    }
}
