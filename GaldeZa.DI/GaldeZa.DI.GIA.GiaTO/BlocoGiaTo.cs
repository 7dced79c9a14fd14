/*
 * Builds one output block from a shared IGiaToStore. The constructor creates a SegmentoA record,
 * which holds the movement segments B through R, and then a SegmentoZ record, which also receives
 * the file object. AppendBlock writes each record into the builder in list order, with a log line
 * before and after.
 */
using System.Collections.Generic;
using BlocoGia = GaldeZa.DI.GIA.GiaSP.IBlocoGia;
using RegistroGia = GaldeZa.DI.GIA.GiaSP.IRegistroGia;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class BlocoGiaTo : BlocoGia, Sped.IBlocoArquivo
    {
        private readonly Sped.IArquivo _arquivo;
        private readonly IGiaToStore _giaToStore;
        private readonly ILog _log = LogFactory.GetLog<Sped.Bloco>();
        public BlocoGiaTo(IGiaToStore giaToStore, Sped.IArquivo arquivo)
        {
            _giaToStore = giaToStore;
            _arquivo = arquivo;
            Registros = new List<RegistroGia>();
            // The records are created here, in the constructor, so every segment holds the store
            // as it is at construction time, and Registros is never empty after construction.
            AddRecords();
        }

        private void AddRecords()
        {
            // Segments B to R, with no F, are passed to SegmentoA as one list in exactly this
            // order; changing the list order changes what SegmentoA receives.
            var segmentoA = new SegmentoA(_giaToStore, new List<GiaSP.IRegistroMovimentoGia>
            {
                new SegmentoB(_giaToStore),
                new SegmentoC(_giaToStore),
                new SegmentoD(_giaToStore),
                new SegmentoE(_giaToStore),
                new SegmentoG(_giaToStore),
                new SegmentoH(_giaToStore),
                new SegmentoI(_giaToStore),
                new SegmentoJ(_giaToStore),
                new SegmentoK(_giaToStore),
                new SegmentoL(_giaToStore),
                new SegmentoM(_giaToStore),
                new SegmentoN(_giaToStore),
                new SegmentoO(_giaToStore),
                new SegmentoP(_giaToStore),
                new SegmentoQ(_giaToStore),
                new SegmentoR(_giaToStore)
            });
            Registros.Add(segmentoA);
            // SegmentoZ is added after SegmentoA and is the only record given the file object;
            // AppendBlock follows list order, so its output comes after SegmentoA's.
            Registros.Add(new SegmentoZ(_giaToStore, _arquivo));

        }

        public void AppendBlock(Sped.IStringBuilder stringBuilder)
        {
            _log.Info("Inicio da geração do bloco");
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
            _log.Info("Fim da geração do bloco");
        }

        /// <summary>
        /// The setter allows the list to be replaced after construction, which discards the records
        /// built by AddRecords.
        /// </summary>
        public IList<RegistroGia> Registros { get; set; }
    }
}
