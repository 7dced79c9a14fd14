/*
 * Plain holder of an integer Id and a Descricao text.
 */
namespace GaldeZa.DI.EFDContribuicoes
{
    public class BaseCalculo
    {
        public int Id { get; set; }
        public string Descricao { get; set; }
    }
}
