/*
 * Wraps one FileHelpers engine per record type so a caller can append a single record to a file
 * through IRegistroDESVitoria.
 */
using FileHelpers;

namespace GaldeZa.DI.DES.DESVitoria.Arquivo.Registros
{
    public class RegistroDESVitoria<T> : IRegistroDESVitoria<T> where T : class
    {
        [FieldHidden]
        private readonly FileHelperEngine<T> _engine;

        public RegistroDESVitoria()
        {
            _engine = new FileHelperEngine<T>();
        }
        public void Escrever(string arquivo, T record)
        {
            _engine.AppendToFile(arquivo, record);
        }
    }
}
