/*
 * Appends single records of type T to a file through one FileHelpers engine, created with the
 * instance and reused on each call.
 */
using FileHelpers;

namespace GaldeZa.DI.DES.DesJundiai.Arquivo.Registros
{
    public class RegistroDesJundiai<T> : IRegistroDesJundiai<T> where T : class
    {
        [FieldHidden]
        private FileHelperEngine<T> _engine;

        public RegistroDesJundiai()
        {
            _engine = new FileHelperEngine<T>();
        }

        public void Escrever(string arquivo, T record)
        {
            _engine.AppendToFile(arquivo, record);
        }
    }
}
