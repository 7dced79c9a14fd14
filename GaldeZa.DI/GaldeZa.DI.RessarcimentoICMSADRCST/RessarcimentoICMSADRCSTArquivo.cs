/*
 * Builds an ADRCST fiscal text file by loading a data store and assembling it into three blocks
 * (0, 1 and 9). `CreateFile` loads the store first, then appends the blocks in that order, then
 * hands off to the base `Arquivo` to write the file. Every register reads from the same store
 * instance given to the constructor. `TxtCopyZip` can then pack a written file into a zip archive
 * beside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GaldeZa.DI.RessarcimentoICMSADRCST.Bloco0;
using GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1;
using GaldeZa.DI.RessarcimentoICMSADRCST.Bloco9;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Utilidades.Zip.Compactar;

namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
    public class RessarcimentoADRCSTArquivo : Arquivo
    {
        #region Variaveis

        /// <summary>
        /// Shared by every block and register built here; it must be loaded before they are
        /// created, which `CreateFile` does.
        /// </summary>
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        private readonly RessarcimentoIcmsADRCST _ressarcimentoIcmsADRCST;


        #endregion

        #region Construtor

        /// <summary>
        /// Only the store is checked for null; the second argument is kept as given.
        /// </summary>
        public RessarcimentoADRCSTArquivo(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore,RessarcimentoIcmsADRCST ressarcimentoIcmsADRCST)
            : base("ADRCST", true)
        {
            if (ressarcimentoADRCSTfiscalStore == null)
            {
                throw new ArgumentNullException("ressarcimentoADRCSTfiscalStore", "Parametro não pode ser nulo");
            }
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            _ressarcimentoIcmsADRCST = ressarcimentoIcmsADRCST;
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Cria o arquivo ADRCST
        /// </summary>
        /// <param name="pPath">Caminho do arquivo físico</param>
        /// <param name="cnpjOrCpf">CNPJ ou CPF do contribuinte</param>
        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            //carrega a Store
            _ressarcimentoADRCSTfiscalStore.Load();
            // Blocks are added only after `Load`, so each register is constructed against an
            // already loaded store.
            AddBlocos(_ressarcimentoADRCSTfiscalStore,_ressarcimentoIcmsADRCST);
            //chama a criação do arquivo
            return base.CreateFile(pPath, cnpjOrCpf);
        }

        /// <summary>
        /// Blocks are appended in call order, so the file holds 0, then 1, then 9. `Bloco9` also
        /// receives this file instance.
        /// </summary>
        private void AddBlocos(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore,RessarcimentoIcmsADRCST _ressarcimentoIcmsADRCST)
        {
            AddBloco(new Bloco0.Bloco0(ressarcimentoADRCSTfiscalStore,_ressarcimentoIcmsADRCST));
            AddBloco1(ressarcimentoADRCSTfiscalStore,_ressarcimentoIcmsADRCST);
            AddBloco(new Bloco9.Bloco9(ressarcimentoADRCSTfiscalStore, this));
        }

        private void AddBloco1(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore, RessarcimentoIcmsADRCST ressarcimentoIcmsADRCST)
        {
            // Uses the block returned by `AddBloco`. Its register list starts empty so registers
            // can be appended below.
            var bloco = AddBloco(new Sped.Bloco { Registros = new List<IRegistro>() });
            var reg1000 = new Registro1000(ressarcimentoADRCSTfiscalStore,ressarcimentoIcmsADRCST);
            var reg1100 = new Registro1100(ressarcimentoADRCSTfiscalStore);
            var reg1110 = new Registro1110(ressarcimentoADRCSTfiscalStore,ressarcimentoIcmsADRCST);
            var reg1120 = new Registro1120(ressarcimentoADRCSTfiscalStore);
            var reg1200 = new Registro1200(ressarcimentoADRCSTfiscalStore,ressarcimentoIcmsADRCST);
            var reg1210 = new Registro1210(ressarcimentoADRCSTfiscalStore, ressarcimentoIcmsADRCST);
            var reg1220 = new Registro1220(ressarcimentoADRCSTfiscalStore, ressarcimentoIcmsADRCST);
            var reg1300 = new Registro1300(ressarcimentoADRCSTfiscalStore);
            var reg1310 = new Registro1310(ressarcimentoADRCSTfiscalStore);
            var reg1320 = new Registro1320(ressarcimentoADRCSTfiscalStore);
            var reg1400 = new Registro1400(ressarcimentoADRCSTfiscalStore);
            var reg1410 = new Registro1410(ressarcimentoADRCSTfiscalStore);
            var reg1420 = new Registro1420(ressarcimentoADRCSTfiscalStore);
            var reg1500 = new Registro1500(ressarcimentoADRCSTfiscalStore);
            var reg1510 = new Registro1510(ressarcimentoADRCSTfiscalStore);
            var reg1520 = new Registro1520(ressarcimentoADRCSTfiscalStore);

            // Nests the registers through their `Registros` lists. 1000 is the parent of five
            // groups, in the order 1100, 1200, 1300, 1400 and 1500. Each group holds two children,
            // for example 1100 holding 1110 and 1120.
            reg1000.Registros.Add(reg1100);
            reg1100.Registros.Add(reg1110);
            reg1100.Registros.Add(reg1120);
            reg1000.Registros.Add(reg1200);

            reg1200.Registros.Add(reg1210);
            reg1200.Registros.Add(reg1220);
            reg1000.Registros.Add(reg1300);
            reg1300.Registros.Add(reg1310);
            reg1300.Registros.Add(reg1320);
            reg1000.Registros.Add(reg1400);
            reg1400.Registros.Add(reg1410);
            reg1400.Registros.Add(reg1420);
            reg1000.Registros.Add(reg1500);
            reg1500.Registros.Add(reg1510);
            reg1500.Registros.Add(reg1520);

            // Register 1000, with its whole subtree, comes first in the block. Register 1999 is
            // added after it as a sibling at block level, not as its child, and gets this file
            // instance.
            bloco.Registros.Add(reg1000);
            bloco.Registros.Add(new Registro1999(ressarcimentoADRCSTfiscalStore, this));
        }

        #endregion


        public void TxtCopyZip(string fileName)
        {

            // The `using` block disposes the archive object even if adding or saving throws.
            using (var zip = new Ionic.Zip.ZipFile())
            {
                // Keeps the text file's folder and name and changes only the extension. For
                // example, `C:\out\ADRCST.txt` gives `C:\out\ADRCST.zip`.
                var file = Path.GetDirectoryName(fileName) + "\\" + Path.GetFileNameWithoutExtension(fileName) + ".zip";

                // Uses Zip64 extensions only when entry or archive sizes need them. UTF-8 is set
                // as the alternate encoding for entry names.
                zip.UseZip64WhenSaving = Ionic.Zip.Zip64Option.AsNecessary;
                zip.AlternateEncoding = System.Text.Encoding.UTF8;
                // An empty directory path in the archive stores the file at the zip root under its
                // own name.
                zip.AddFile(fileName, "");
                zip.Save(file);
            }
        }
    }
}
