/*
 * Builds the record tree for the DMS output once, in the constructor. The tree has one RegistroI
 * holding RegistroH1 (with RegistroL1), RegistroH2 (with RegistroL2) and RegistroF, all fed by the
 * same store. AppendBlock then writes each top-level record into the caller's string builder,
 * between two log entries.
 */
using System.Collections.Generic;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.DMS
{
    public class BlocoDms : IBlocoGia, global::GaldeZa.DI.Sped.IBlocoArquivo
    {
        private readonly ILog _log = LogFactory.GetLog<Bloco>();

        public BlocoDms(IStoreDms storeDms, global::GaldeZa.DI.Sped.IArquivo arquivo)
        {
            Registros = new List<IRegistroGia>();
            AddRecords(storeDms, arquivo);
        }

        public void AppendBlock(global::GaldeZa.DI.Sped.IStringBuilder stringBuilder)
        {
            _log.Info("Inicio da geração do bloco");
            // Records are written in list order. The list holds only RegistroI, since it is public
            // and settable, unless a caller changes or replaces it.
            foreach (var item in Registros) item.Append(stringBuilder);
            _log.Info("Fim da geração do bloco");
        }

        public IList<IRegistroGia> Registros { get; set; }

        private void AddRecords(IStoreDms storeDms, global::GaldeZa.DI.Sped.IArquivo arquivo)
        {
            // The child lists fix the nesting and order handed to each record. RegistroF gets the
            // file object, not the store.
            var registroI = new RegistroI(storeDms, new List<IRegistroMovimentoGia>
            {
                new RegistroH1(storeDms, new List<IRegistroMovimentoGia>
                {
                    new RegistroL1(storeDms, new List<IRegistroMovimentoGia>())
                }),
                new RegistroH2(storeDms, new List<IRegistroMovimentoGia>
                {
                    new RegistroL2(storeDms, new List<IRegistroMovimentoGia>())
                }),
                new RegistroF(arquivo)
            });
            Registros.Add(registroI);
        }
    }
}
