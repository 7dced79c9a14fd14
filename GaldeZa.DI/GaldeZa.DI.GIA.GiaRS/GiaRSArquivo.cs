/*
 * Wraps the GIA-RS block in a file: the constructor rejects a null parameter and registers one
 * BlocoGiaRS, and CreateFile loads movements before the base class writes a .txt file.
 */
using System;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRS
{
    /// <summary>
    /// Classe de arquivo GIA-RS
    /// </summary>
    public class GiaRSArquivo : Arquivo
    {
        private readonly IParametroGiaRS _parametroGiaRS;

        public GiaRSArquivo(IParametroGiaRS parametro)
            : base("GiaRS", true)
        {
            if (parametro == null)
            {
                throw new ArgumentNullException("parametro", "Parâmetro não pode ser nulo");
            }

            _parametroGiaRS = parametro;

            AddBloco<BlocoGiaRS>(new BlocoGiaRS(parametro));
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            // Loading happens here, after the record tree already exists, so records must read
            // movement data when appending, not when constructed.
            _parametroGiaRS.LoadMovimento();
            Ext = "txt";
            return base.CreateFile(pPath, cnpjOrCpf);
        }
    }
}
