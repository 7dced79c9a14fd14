/*
 * Builds the DIMOB block once, at construction. One DimobStore is made from the company record and
 * shared by a header record, which carries movement records R01 to R04, and by a trailer record
 * T9. AppendBlock then writes these records in list order and passes a running counter from one
 * record to the next.
 */
using System.Collections.Generic;
using GaldeZa.DI.Dimob.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dimob.RegistosDimob
{
    internal class BlocoDimob : IBlocoDimob
    {
        private readonly DimobCadastroDaEmpresa _cadastroDaEmpresa;
        private readonly IArquivo _dimobArquivo;
        private readonly List<IRegistros> _registros;

        public BlocoDimob(DimobCadastroDaEmpresa cadastroDaEmpresa, IArquivo dimobArquivo)
        {
            _cadastroDaEmpresa = cadastroDaEmpresa;
            _dimobArquivo = dimobArquivo;
            _registros = new List<IRegistros>();

            AdicionarRegistros();
        }

        private void AdicionarRegistros()
        {
            // One store is created per block, so the header and the four movement records read the
            // same data.
            var dimobStore = new DimobStore(_cadastroDaEmpresa);
            
            var registrosMovimentoDimobs = new List<IRegistrosMovimentoDimob>
                {
                new DimobRegistroR01(dimobStore),
                new DimobRegistroR02(dimobStore),
                new DimobRegistroR03(dimobStore),
                new DimobRegistroR04(dimobStore)
            };

            _registros.Add(new DimobHeader(dimobStore, registrosMovimentoDimobs));
            _registros.Add(new DimobRegistroT9(_cadastroDaEmpresa, _dimobArquivo));
        }        

        public void AppendBlock(IStringBuilder stringBuilder)
        {
            int i = 0;
            foreach (var registro in _registros)
            {
                // Each record starts from the counter left by the one before it, and whatever
                // Contador holds after Append goes on to the next record, so list order decides
                // the numbering.
                registro.Contador = i;
                registro.Append(stringBuilder);
                i = registro.Contador;
            }
        }        
    }
}
