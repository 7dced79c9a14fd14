/*
 * File writer for GiaSP. It registers one BlocoGiaSp block and, when the file is created, loads
 * the parameter's movement data and sets the extension to prf before the base class writes the
 * file.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class GiaSpArquivo : Arquivo
    {
        private readonly IParametroGiaSP _parametroGiaSp;

        public GiaSpArquivo(IParametroGiaSP parametro) : base("GiaSP", true)
        {
            _parametroGiaSp = parametro;
            // The base constructor and the field assignment run first, but this check still stops
            // construction before a block is built with a null parameter.
            if(parametro == null)
            {
                throw new System.ArgumentNullException(nameof(parametro), "Parâmetro não pode ser nulo");
            }
            AddBloco<BlocoGiaSp>(new BlocoGiaSp(parametro));
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            // Runs before the base call, so whatever it loads is in place when the block's records
            // write.
            _parametroGiaSp.LoadMovimento();
            Ext = "prf";
            return base.CreateFile(pPath, cnpjOrCpf);
        }
    }
}
