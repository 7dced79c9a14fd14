/*
 * Builds the GIA-ST text file around a single BlocoGiaST that shares the given store. CreateFile
 * loads all data into the store before the base class writes the file, so the block's records read
 * populated data.
 */
namespace GaldeZa.DI.GIA.GiaSt
{
    using System;
    using GaldeZa.DI.Sped;

    /// <summary>
    /// Geração de arquivo GIA ST
    /// </summary>
    public class ArquivoGiaSt : Arquivo
    {
        private readonly IGiaStStore _parametroGiaSt;

        /// <summary>
        /// Construtor com parametro
        /// </summary>
        /// <param name="parametro">parametro</param>
        public ArquivoGiaSt(IGiaStStore parametro) : base("GIAST", true)
        {
            // Checked before the block is built, because the block and all its records keep this
            // same reference.
            if (parametro == null)
            {
                throw new ArgumentNullException("parametro", "Parâmetro não pode ser nulo");
            }

            _parametroGiaSt = parametro;
            AddBloco(new BlocoGiaST(parametro));
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            _parametroGiaSt.LoadMovimento();
            // The extension is set on every call, right before the base class writes the file.
            Ext = "txt";
            return base.CreateFile(pPath, cnpjOrCpf);
        }
    }
}
