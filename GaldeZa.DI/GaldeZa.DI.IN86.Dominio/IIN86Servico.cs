/*
 * Service contract with three parameterless void steps: load saved records, save, and load
 * records.
 */
namespace GaldeZa.DI.IN86.Dominio
{
    public interface IIN86Servico
    {
        void CarregarRegistrosSalvos();

        void Salvar();

        void CarregarRegistros();
    }
}
