/*
 * Appends records of type T to a file, one per call, through a single FileHelpers engine created
 * in the constructor.
 */
using FileHelpers;

namespace GaldeZa.DI.DES.DES_Santana_SP.Arquivo.Conversores
{
    public class RegistroDesSantanaSp<T> : IRegistroDesSantanaSp<T> where T : class
    {
        [FieldHidden()]
        private FileHelperEngine<T> _engine;

        public RegistroDesSantanaSp()
        {
            _engine = new FileHelperEngine<T>();
        }

        public void Escrever(string arquivo, T record)
        {
            _engine.AppendToFile(arquivo, record);
        }
    }
}
