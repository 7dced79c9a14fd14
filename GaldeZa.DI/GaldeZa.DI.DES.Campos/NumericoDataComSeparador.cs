using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DES.Campos
{
    public class NumericoDataComSeparador : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoDataComSeparador>();

        /// <summary>
        /// Formats a date field as yyyy-MM-dd, left-padded with spaces to Scale. Null yields an
        /// empty string, with a warning logged first when the field is mandatory.
        /// </summary>
        public NumericoDataComSeparador(string mame, bool isMandatory = true, short scale=8)
        {
            Name = mame;
         

            IsMandatory = isMandatory;
            Scale = scale;
        }

        /// <summary>
        ///     Formata valor de data
        /// </summary>
        public override string ToString()
        {
            if (Value == null && IsMandatory)
            {
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");
            }
            if (Value == null)
            {
                return string.Empty;
            }
            // The formatted date is ten characters, so with the default Scale of 8 PadLeft adds
            // nothing.
            return Value.To<System.DateTime>().ToString("yyyy-MM-dd").PadLeft(Scale);
        }
    }
}
