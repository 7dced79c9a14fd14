/*
 * Base for DDS record lines. Each line ends with CRLF and no line delimiter, and fields are
 * appended one after another with no delimiter, whatever noIncludeDelimiter says.
 */
using System.Linq;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DDS.Layout
{
    public abstract class RegistroDds : Registro
    {
        public RegistroDds(string registro) : base(registro)
        {
            this.NotIncludeLineDelimiter = true;
            this.NewLineCharacter = "\r\n";
        }

        public IDdsStore DdsStore { get; set; }

        protected override void ApendField(ref IStringBuilder stringBuilder, ref ICampo campo, bool noIncludeDelimiter)
        {
            stringBuilder.Append(campo);
        }
    }
}
