/*
 * Period persistence. Besides single and batch writes, it takes beneficiary and movement arrays
 * together for inserting or for update-or-add, and removes related records by period id. Those two
 * arrays are plain parameters rather than params, so both arguments must be passed explicitly.
 */
namespace GaldeZa.DI.Dmed.Repositorio
{
    public interface IDmedPeriodoRepositorio
    {
        void Incluir(params DmedPeriodo[] dmedPeriodos);

        void Remover(params DmedPeriodo[] dmedPeriodos);

        void Atualizar(params DmedPeriodo[] dmedPeriodos);

        void IncluirEmLote(params DmedPeriodo[] dmedPeriodos);

        void IncluirRelacionados(DmedBeneficiario[] dmedBeneficiarios, DmedMovimento[] dmedMovimentos);

        void RemoverRelacionados(int periodoId);

        void AtualizarOuAdicionandoRelacionados(DmedBeneficiario[] dmedBeneficiarios, DmedMovimento[] dmedMovimentos);
    }
}
