/*
 * Base for DMA-BA records: a Registro that carries an IParametroDmaBA and writes fields without
 * delimiters.
 */
using GaldeZa.DI.DmaBA.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DmaBA
{
    public abstract class RegistroDmaBa : Registro
    {
        protected RegistroDmaBa(string registro) : base(registro)
        {
            NotIncludeLineDelimiter = true;

        }

        public IParametroDmaBA ParametroDmaBa { get; set; }

        /// <summary>
        /// Ignores noIncludeDelimiter and appends only the field.
        /// </summary>
        protected override void ApendField(ref IStringBuilder stringBuilder, ref ICampo campo, bool noIncludeDelimiter)
        {
            stringBuilder.Append(campo);
        }
    }

}
