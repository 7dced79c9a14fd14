/*
 * Names the SEF layout version, with the member's value set to 2000 so a cast to int gives the
 * number in its name.
 */
namespace GaldeZa.DI.SefII.TabelaExternas
{
    public enum LayoutVersaoSefEnum
    {
        /// <summary>2000</summary>        
        Versao2000 = 2000
    }
}
