/*
 * Builds a fixed tree of records for one file block and writes it out on request. The constructor
 * creates a single root CR01 record. Its nested children are CR05, which holds CR10 (with CR14 and
 * CR18), CR20 (with CR25 to CR28), CR30 and CR31, and every record receives the same parameter
 * object, so all of them read one shared set of inputs. AppendBlock then visits the top-level
 * records in list order and lets each one write itself into the supplied builder, with a log
 * message before and after.
 */
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class BlocoGiaSp : IBlocoGia
    {
        /// <summary>
        /// Handed to every record created in AddCr01; this block never reads it itself.
        /// </summary>
        private readonly IParametroGiaSP _parametroGiaSp;
        /// <summary>
        /// Logger obtained for the Bloco type and used only for the start and end messages in
        /// AppendBlock.
        /// </summary>
        private readonly ILog log = LogFactory.GetLog<Bloco>();

        public BlocoGiaSp(IParametroGiaSP parametroGiaSp)
        {
            _parametroGiaSp = parametroGiaSp;
            // Must exist before AddCr01 runs, because AddCr01 adds the root record to this list.
            Registros = new List<IRegistroGia>();
            // The tree is built once per block instance, so calling AppendBlock again writes the
            // same record objects again.
            AddCr01();
        }

        /// <summary>
        /// Publicly settable: assigning a new list drops the CR01 tree built in the constructor,
        /// and only what the new list holds is written.
        /// </summary>
        public IList<IRegistroGia> Registros { get; set; }

        public void AppendBlock(IStringBuilder stringBuilder)
        {
            log.Info("Inicio da geração do bloco");

            // List order is output order; after the constructor alone the list holds exactly one
            // entry, the CR01 root.
            foreach(var registroGia in Registros)
            {
                // Only top-level records are visited here; nested records are reached through
                // their parents, as CR05 does for its own children.
                registroGia.Append(stringBuilder);
            }

            log.Info("Fim da geração do bloco");
        }

        private void AddCr01()
        {
            // Each list passed to a constructor becomes that record's children. CR20 takes
            // IRegistroSubItemGia children while the other parents take IRegistroMovimentoGia, so
            // a new child must implement the interface that its parent's list expects.
            var cr01 = new CR01_RegistroMestre(_parametroGiaSp, new List<IRegistroMovimentoGia>
                                                                    {
                                                                        new CR05_CabecalhoDocumentoFiscal(_parametroGiaSp, new List<IRegistroMovimentoGia>
                                                                                                                               {
                                                                                                                                   new CR10_DetalhesCFOPs(_parametroGiaSp, new List<IRegistroMovimentoGia>
                                                                                                                                                                              {
                                                                                                                                                                                  new CR14_DetalhesInterestaduais(_parametroGiaSp, new List<IRegistroMovimentoGia>
                                                                                                                                                                                                                                       {
                                                                                                                                                                                                                                           new CR18_ZfmAlc(_parametroGiaSp),
                                                                                                                                                                                                                                       }), 
                                                                                                                                                                              }), 
                                                                                                                                   new CR20_Ocorrencias(_parametroGiaSp, new List<IRegistroSubItemGia>
                                                                                                                                                                             {
                                                                                                                                                                                 new CR25_Ies(_parametroGiaSp),
                                                                                                                                                                                 new CR26_IeSubstituto(_parametroGiaSp),
                                                                                                                                                                                 new CR27_IeSubstituido(_parametroGiaSp),
                                                                                                                                                                                 new CR28_CredAcum(_parametroGiaSp),
                                                                                                                                                                             }),
                                                                                                                                   new CR30_DipamB(_parametroGiaSp),
                                                                                                                                   new CR31_RegistroDeExportacao(_parametroGiaSp),
                                                                                                                               })
                                                                    });
            // Only the root goes into Registros; every other record is reachable only through it.
            Registros.Add(cr01);
        }
    }
}
