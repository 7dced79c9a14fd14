/*
 * Base for fixed-width DCI record writers. Each subclass is its own FileHelpers record type: it
 * fills its fields from the shared store, then appends itself through the engine.
 */
using FileHelpers;

namespace GaldeZa.DI.DCI.Registros
{
    internal abstract class Registro<T> : IRegistro where T : class
    {
        /// <summary>
        /// FieldHidden keeps engine and store out of the line layout.
        /// </summary>
        [FieldHidden]
        private FixedFileEngine<T> engine;
        [FieldHidden]
        protected DCIStore store;

        public abstract void Append(string file);
        public Registro(DCIStore store)
        {
            if (store != null)
            {
                engine = new FixedFileEngine<T>();
                this.store = store;
            }
        }
        public TipoDCI TipoDCI
        {
            get { return store.setting.TipoDCI; }
        }

        protected void AppendLine(string file, T record)
        {
            engine.AppendToFile(file, record);
        }
    }
}
