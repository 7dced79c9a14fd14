/*
 * Holds the records of the GIA-ST block: a single RegistroMestre that receives the four annex
 * records, AnexoI to AnexoIV, all built on one store. AppendBlock writes each entry of Registros
 * in list order between two log entries. The annexes are handed to the master record rather than
 * added to Registros themselves.
 */
namespace GaldeZa.DI.GIA.GiaSt
{
    using System.Collections.Generic;
    using GaldeZa.DI.GIA.GiaSP;
    using GaldeZa.DI.GIA.GiaST;
    using GaldeZa.DI.Sped;
    using TaxOne.Tipos.Log;

    /// <summary>
    /// Bloco com registros
    /// </summary>
    public class BlocoGiaST : IBlocoGia
    {
        private readonly IGiaStStore _giaStStore;
        private readonly ILog _log = LogFactory.GetLog<Bloco>();

        /// <summary>
        /// Construtor com parametro
        /// </summary>
        /// <param name="giaStStore">parametro</param>
        public BlocoGiaST(IGiaStStore giaStStore)
        {
            _giaStStore = giaStStore;
            Registros = new List<IRegistroGia>();
            AddRecords();
        }

        private void AddRecords()
        {
            // The order of this list is the order in which the annexes are passed to
            // RegistroMestre.
            var registroMestre = new RegistroMestre(_giaStStore, new List<IRegistroMovimentoGia>
            {
                new AnexoI(_giaStStore),
                new AnexoII(_giaStStore),
                new AnexoIII(_giaStStore),
                new AnexoIV(_giaStStore),
            });

            Registros.Add(registroMestre);
        }

        public void AppendBlock(IStringBuilder stringBuilder)
        {
            _log.Info("Inicio da geração do bloco");
            // Registros is publicly settable, so whatever list is assigned after construction is
            // what gets written.
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
            _log.Info("Fim da geração do bloco");
        }

        /// <summary>
        /// Lista registros
        /// </summary>
        public IList<IRegistroGia> Registros { get; set; }
    }
}
