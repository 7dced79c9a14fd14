/*
 * Builds the DAPI file from one block whose registers all share the same store, and loads the
 * store's movement before each generation. The block writes its registers in list order: the
 * master register with its movement-dependent children, then the standalone fields, then the
 * line-count register.
 */
using System.Collections.Generic;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAPI.Settings
{
    /// <summary>
    /// Arquivo da DAPI (MG): o registro mestre (00) com as linhas (10) dos quadros de entradas e saídas e dos campos da declaração,
    /// as linhas dos campos que não dependem do movimento e o total de linhas (99).
    /// </summary>
    public class ArquivoDapi : Arquivo
    {
        private readonly IDapiStore _dapiStore;

        public ArquivoDapi(IDapiStore dapiStore) : base("DAPI")
        {
            _dapiStore = dapiStore;
            // The block receives this file object; within the block, only the line-count register
            // gets it.
            AddBloco(new BlocoDapi(dapiStore, this));
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            // Loads the movement on every CreateFile call, before the base class generates the
            // file.
            _dapiStore.LoadMovimento();
            return base.CreateFile(pPath, cnpjOrCpf);
        }

        private class BlocoDapi : IBlocoGia
        {
            public BlocoDapi(IDapiStore s, IArquivo arquivo)
            {
                // List order is write order for AppendBlock. The master register holds the entry
                // and exit tables and the movement-fed fields, and the standalone fields follow
                // it. CampoTotalLinhas, built with this file, stays last so it is written after
                // every other line of the block.
                Registros = new List<IRegistroGia>
                {
                    new RegistroMestre(s, new List<IRegistroMovimentoGia>
                    {
                        new EntradasDentroEstado(s), new EntradasForaEstado(s), new EntradasExterior(s), new EntradasTotalGeral(s),
                        new SaidasDentroEstado(s), new SaidasForaEstado(s), new SaidasExterior(s), new SaidasTotalGeral(s),
                        new Campo29(s), new Campo67(s), new Campo71(s), new Campo72(s), new Campo74(s), new Campo75(s),
                        new Campo76(s), new Campo77(s), new Campo78(s), new Campo79(s), new Campo80(s), new Campo81(s),
                        new Campo82(s), new Campo83(s), new Campo84(s), new Campo85(s), new Campo86(s), new Campo87(s),
                        new Campo88(s), new Campo89(s), new Campo90(s), new Campo91(s), new Campo92(s), new Campo93(s),
                        new Campo94(s), new Campo95(s), new Campo96(s), new Campo97(s), new Campo98(s), new Campo99(s), new Campo105(s), new Campo108(s),
                        new Campo111(s), new Campo131(s)
                    }),
                    new Campo100(s), new Campo101(s), new Campo102(s), new Campo113(s), new Campo115(s), new Campo116(s),
                    new CampoTotalLinhas(s, arquivo)
                };
            }

            public IList<IRegistroGia> Registros { get; set; }

            public void AppendBlock(IStringBuilder stringBuilder)
            {
                // Each register is appended with no parent key, in list order.
                foreach (var registro in Registros)
                    registro.Append(stringBuilder);
            }
        }
    }
}
