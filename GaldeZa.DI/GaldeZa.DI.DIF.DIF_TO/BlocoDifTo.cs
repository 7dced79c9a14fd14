/*
 * Builds one output block from records that share a single store and writes them to a string
 * builder in list order. The constructor keeps the store and file, then fills Registros with a
 * SegmentoA record, which is given a list of ten segment records from B through K, followed by a
 * SegmentoZ record that also receives the file. AppendBlock logs the start and end and asks each
 * record to append itself.
 */
using System.Collections.Generic;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class BlocoDifTo : IBlocoGia, IBlocoArquivo
    {
        private readonly IArquivo _arquivo;
        private readonly IDifToStore _difToStore;
        private readonly ILog _log = LogFactory.GetLog<Bloco>();

        public BlocoDifTo(IDifToStore difToStore, IArquivo arquivo)
        {
            _difToStore = difToStore;
            _arquivo = arquivo;

            Registros = new List<IRegistroGia>();
            // Registros must be assigned before this call, or the Add calls inside AddRecords
            // would fail on a null list.
            AddRecords();
        }

        private void AddRecords()
        {
            var seg1 = new SegmentoA(_difToStore, new List<IRegistroMovimentoGia>()
            {
                new SegmentoB(_difToStore),
                new SegmentoC(_difToStore),
                new SegmentoD(_difToStore),
                new SegmentoE(_difToStore),
                new SegmentoF(_difToStore),
                new SegmentoG(_difToStore),
                new SegmentoH(_difToStore),
                new SegmentoI(_difToStore),
                new SegmentoJ(_difToStore),
                new SegmentoK(_difToStore)
            });
            Registros.Add(seg1);

            // Added last, so its output comes after everything SegmentoA writes.
            Registros.Add(new SegmentoZ(_difToStore, _arquivo));
        }

        /// <summary>
        /// The public setter lets callers replace the list after construction; AppendBlock writes
        /// whatever list it holds at that time.
        /// </summary>
        public IList<IRegistroGia> Registros { get; set; }
        public void AppendBlock(IStringBuilder stringBuilder)
        {
            _log.Info("Inicio da geração do bloco");

            foreach (var registro in Registros) registro.Append(stringBuilder);
            
            _log.Info("Fim da geração do bloco");
        }
    }
}
