/*
 * Holds a revenue code, consumption class and origin. The parameterless constructor leaves both
 * strings null and Origem 0.
 */
namespace GaldeZa.DI.DIME
{
    public class ClasseDeVencimentoDoCodigoDaReceita
    {
        public ClasseDeVencimentoDoCodigoDaReceita(string codigoDaReceita, string classeDeConsumo, int origem)
        {
            CodigoDaReceita = codigoDaReceita;
            ClasseDeConsumo = classeDeConsumo;
            Origem = origem;
        }

        public ClasseDeVencimentoDoCodigoDaReceita()
        {
        }

        public string CodigoDaReceita { get; set; }
        public string ClasseDeConsumo { get; set; }
        public int Origem { get; set; }
    }
}
