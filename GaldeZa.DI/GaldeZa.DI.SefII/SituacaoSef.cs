/*
 * Pairs a SEF status code with its movement status code.
 */
namespace GaldeZa.DI.SefII
{
    public class SituacaoSef
    {
        public string CodSituacaoSef { get; set; }
        public string CodSituacaoMov { get; set; }
    }
}
