/*
 * Builds the ECD text file from an IContabilStore in two passes. CreateFile loads the store's
 * movement data, registers the blocks and writes all content through GetContent into a temporary
 * file. It then copies that file line by line to the final path, replacing the store's
 * NomeQuantidadeTotalArquivo placeholder with the QuantidadeTotalDeLinhas value. The placeholder
 * lets lines written before the total is known carry it, which is why the total is read only after
 * GetContent has finished.
 */
using System;
using System.IO;
using System.Text;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedContabil.Bloco0;
using GaldeZa.DI.SpedContabil.Bloco9;
using GaldeZa.DI.SpedContabil.BlocoI;
using GaldeZa.DI.SpedContabil.BlocoJ;
using GaldeZa.DI.SpedContabil.BlocoK;

namespace GaldeZa.DI.SpedContabil
{
    /// <summary>
    /// Arquivo do SPED Contábil (ECD)
    /// </summary>
    public class SpedContabilArquivo : Arquivo
    {
        private readonly IContabilStore _contabilStore;

        public long QuantidadeTotalDeLinhas { get; set; }

        /// <summary>
        /// Construtor
        /// </summary>
        public SpedContabilArquivo(IContabilStore contabilStore) : base("ECD", true)
        {
            _contabilStore = contabilStore;
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {

            // Movement data has to be in the store before AddBlocos builds the blocks from it.
            _contabilStore.LoadMovimento();

            AddBlocos(_contabilStore);

            // GetTempFileName creates an empty file and FileMode.CreateNew fails on an existing
            // one, so that file is deleted first; the final path is treated the same way below.
            string pathTmp = Path.GetTempFileName();
            if (File.Exists(pathTmp))
            {
                File.Delete(pathTmp);
            }
            using (var stream = new FileStream(pathTmp, FileMode.CreateNew, FileAccess.ReadWrite))
            {
                using (var sw = new StreamWriter(stream, Encoding.GetEncoding(SPED_ENCODING)) { AutoFlush = true })
                {
                    var writer = new StringBuilderSpedWriter(sw);
                    GetContent(writer);
                }
            }

            var pathFile = GetFileName(pPath, cnpjOrCpf);
            if (File.Exists(pathFile))
            {
                File.Delete(pathFile);
            }

            // Converted once; a total of 1250, for example, turns every placeholder occurrence
            // into the text 1250.
            var quantidadeTotalDeLinhas = QuantidadeTotalDeLinhas.ToString();

            using (var reader = new StreamReader(pathTmp, Encoding.GetEncoding(SPED_ENCODING)))
            {
                using (var stream = new FileStream(pathFile, FileMode.CreateNew, FileAccess.ReadWrite))
                {
                    using (var sw = new StreamWriter(stream, Encoding.GetEncoding(SPED_ENCODING)) )
                    {
                        while (reader.Peek() >= 0)
                        {
                            var text = reader.ReadLine();

                            if (text?.IndexOf(_contabilStore.NomeQuantidadeTotalArquivo, StringComparison.Ordinal) != -1)
                            {
                                text = text?.Replace(_contabilStore.NomeQuantidadeTotalArquivo, quantidadeTotalDeLinhas);
                            }

                            sw.WriteLine(text);
                        }
                    }
                }

            }

            File.Delete(pathTmp);

            return pathFile;
        }
        private void AddBlocos(IContabilStore contabilStore)
        {
            AddBloco<Bloco0.Bloco0>(new Bloco0.Bloco0(contabilStore));
            AddBloco<BlocoI.BlocoI>(new BlocoI.BlocoI(contabilStore));
            AddBloco<BlocoJ.BlocoJ>(new BlocoJ.BlocoJ(contabilStore));

            // Bloco K is added only when ConglomeradosEconomicos is set; Bloco9 is always added
            // last and receives the file itself instead of the store.
            if (contabilStore.ParametroSpedContabil.ConglomeradosEconomicos)
            {
                AddBloco<BlocoK.BlocoK>(new BlocoK.BlocoK(contabilStore));
            }

            AddBloco<Bloco9.Bloco9>(new Bloco9.Bloco9(this));
        }
    }
}
