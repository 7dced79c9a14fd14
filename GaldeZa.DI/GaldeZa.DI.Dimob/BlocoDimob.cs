/*
 * Wraps one DimobCadastroDaEmpresa as a block-file part; the constructor stores the registration
 * in a field before running the record-adding step, so that step can read it.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dimob
{
    internal class BlocoDimob : IBlocoArquivo
    {
        private DimobCadastroDaEmpresa _dimobCadastroDaEmpresa;

        public BlocoDimob(DimobCadastroDaEmpresa dimobCadastroDaEmpresa)
        {
            _dimobCadastroDaEmpresa = dimobCadastroDaEmpresa;
            AddRegistros();
        }

        private void AddRegistros()
        {
        }

        public void AppendBlock(IStringBuilder stringBuilder)
        {
        }
    }
}
