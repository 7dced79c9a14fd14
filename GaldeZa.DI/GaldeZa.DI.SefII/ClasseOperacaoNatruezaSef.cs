/*
 * Holds a nature-of-operation code, description and CFOP, with Venda fixed as SP10.
 */
namespace GaldeZa.DI.SefII
{
    public class ClasseOperacaoNatruezaSef
    {
        public const string Venda = "SP10";
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string Cfop { get; set; }
    }
}
