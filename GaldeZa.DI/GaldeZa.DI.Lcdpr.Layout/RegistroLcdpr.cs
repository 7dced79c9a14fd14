using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Lcdpr.Layout
{
    public abstract class RegistroLcdpr : Registro
    {
        /// <summary>quando usado ToString() deverá usar os caracter de pula linha "\r\n"
        /// </summary>
        public RegistroLcdpr(string registro) : base(registro)
        {
            NewLineCharacter = "\r\n";
        }
    }
}
