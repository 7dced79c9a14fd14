/*
 * Drives the download of PDV movement files from a remote API, tracked by an IntegracaoPdv record.
 * AdcionarInfDownload stores a new record, and ObterUrlDeDownloadEcf asks the API for a hash and
 * saves it on the record. RealizarDownloadDoEcf then downloads the zip for that hash.
 * ExtrairArquivos unpacks the zip's XML entries beside it, and MoverArquivos moves them from the
 * year folder into the record's Caminho. Each step writes a history row through AddHist, which can
 * also update the record's status and hash; on failure a step writes an ErroInterno row and
 * rethrows with a Portuguese message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Obberel.DI;
using Obberel.Framework;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor
{
    public class ServicoIntegracaoWelmeLor
    {
        private static readonly ILog Log = LogFactory.GetLog<ServicoIntegracaoWelmeLor>();

        /// <summary>
        /// This instance is not bound to a record; each method that calls the API first replaces it
        /// with one built from the record it received.
        /// </summary>
        private ServicoWelmeLorApi _servicoApiEcf = new ServicoWelmeLorApi();

        #region ::métodos de integração
        public IntegracaoPdv AdcionarInfDownload(IntegracaoPdv integracaoPdv)
        {
            try
            {
                // An Id of zero or less marks a record that is not yet stored. Existing records
                // skip the insert and are only reloaded.
                if (integracaoPdv.Id <= 0)
                {
                    // Complete is reached only after Add succeeds, so a failed insert leaves the
                    // transaction uncompleted.
                    using (var transaction = TransManager.GetTrans("default", true))
                    {
                        // The server clock is used for both fields: DateAdd keeps only the date
                        // part, and DataHoraAdd keeps the full timestamp.
                        integracaoPdv.DateAdd = DataBaseAdapter.GetServerDate().Date;
                        integracaoPdv.DataHoraAdd = DataBaseAdapter.GetServerDate();
                        integracaoPdv.Add();
                        transaction.Complete();
                    }
                }
                
                // The record is reloaded so the caller gets the stored values, including the Id
                // assigned by Add.
                integracaoPdv.GetByKey();
                return integracaoPdv;

            }
            catch (Exception ex)
            {
                var menssagem = "Erro ao inserir download do movimento. :: Erro: " + ex.Message;
                // AddHist ignores records without an Id, so a failure before the insert leaves no
                // history row.
                AddHist(integracaoPdv, menssagem, IntegracaoPdvStatusEnum.ErroInterno, 0, string.Empty, string.Empty);
                throw new Exception(menssagem, ex);
            }
        }

        public IntegracaoPdv ObterUrlDeDownloadEcf(IntegracaoPdv integracaoPdv)
        {
            try
            {
                _servicoApiEcf = new ServicoWelmeLorApi(integracaoPdv);
                var rashDownload = _servicoApiEcf.ObterUrlDeDownload();
                // With no movement available, the status becomes NaoEncontradoMovimento and the
                // hash is left unchanged. A generic text is used when the API returns no message.
                if (!rashDownload.TemMovimento)
                {
                    var msg = string.IsNullOrEmpty(rashDownload.Menssagem) ? "Obter URL para download" : rashDownload.Menssagem;
                    AddHist(integracaoPdv, msg, IntegracaoPdvStatusEnum.NaoEncontradoMovimento, 0, "", "");
                    integracaoPdv.GetByKey();
                    return integracaoPdv;
                }

                // The download address is the hash appended to a fixed base. It is stored only in
                // the history row, while AddHist stores the hash on the record for
                // RealizarDownloadDoEcf to read.
                var urlDownload = "https://d1n1cptjrkb33y.cloudfront.net/notas/" + rashDownload.Codigohash;
                AddHist(integracaoPdv, "Obter URL para download", IntegracaoPdvStatusEnum.ConsultaUrl, 0, urlDownload, rashDownload.Codigohash);
                integracaoPdv.GetByKey();
                return integracaoPdv;

            }
            catch (Exception ex)
            {
                var menssagem = "Erro ao obter URL para download. :: Erro: " + ex.Message;
                AddHist(integracaoPdv, menssagem, IntegracaoPdvStatusEnum.ErroInterno, 0, string.Empty, string.Empty);
                throw new Exception(menssagem, ex);
            }
        }

        public string RealizarDownloadDoEcf(IntegracaoPdv integracaoPdv)
        {
            try
            {
                _servicoApiEcf = new ServicoWelmeLorApi(integracaoPdv);
                // Depends on integracaoPdv.Hash having been set by ObterUrlDeDownloadEcf. The
                // returned path is what the caller passes on to ExtrairArquivos and MoverArquivos.
                var caminhoRetorno = _servicoApiEcf.DownLoadDoMovimento(integracaoPdv.Hash);
                AddHist(integracaoPdv, "Arquivo salvo em: " + caminhoRetorno, IntegracaoPdvStatusEnum.ConsultaUrl, 0, string.Empty, integracaoPdv.Hash);
                return caminhoRetorno;
            }
            catch (Exception ex)
            {
                var menssagem = "Erro ao realizar download do movimento. :: Erro: " + ex.Message;
                AddHist(integracaoPdv, menssagem, IntegracaoPdvStatusEnum.ErroInterno, 0, string.Empty, string.Empty);
                throw new Exception(menssagem, ex);
            }
        }

        public IntegracaoPdv ExtrairArquivos(IntegracaoPdv integracaoPdv, string caminhoMovimento)
        {

            try
            {
                // Throws when the path has no folder part or the file is missing; the catch below
                // turns that into an ErroInterno history row.
                ValidarDiretorio(caminhoMovimento);
                // descompacta no mesmo diretorio do arquivo zipado.  
                ExtrairArquivos(caminhoMovimento);
                // Passing Nenhum leaves the record's status as it was, though the history row
                // itself stores Nenhum.
                AddHist(integracaoPdv, "Arquivo extraído em: " + caminhoMovimento, IntegracaoPdvStatusEnum.Nenhum, 0, string.Empty, string.Empty);
                integracaoPdv.GetByKey();
                return integracaoPdv;
            }
            catch (Exception ex)
            {
                var menssagem = "Erro ao extrair arquivos. :: Erro: " + ex.Message;
                AddHist(integracaoPdv, menssagem, IntegracaoPdvStatusEnum.ErroInterno, 0, string.Empty, string.Empty);
                throw new Exception(menssagem, ex);
            }
        }

        public void MoverArquivos(IntegracaoPdv integracaoPdv, string caminhoMovimento)
        {
            // Declared outside the try so the error row can report it. It stays 0 there unless the
            // move finished and only the AddHist call after it failed.
            var ttQuantidadeArquivos = 0;
            try
            {
                _servicoApiEcf = new ServicoWelmeLorApi(integracaoPdv);
                // entra no diretorio ano para mover os arquivos para o diretorio configurado no integrador..
                string caminhoDiretorioAno = _servicoApiEcf.ObterDiretorioAno();
                ttQuantidadeArquivos = MoverArquivos(integracaoPdv, caminhoDiretorioAno, caminhoMovimento);
                AddHist(integracaoPdv, "Download realizado", IntegracaoPdvStatusEnum.DownloadRealizado, ttQuantidadeArquivos, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                var menssagem = "Erro ao realizar download do movimento. :: Erro: " + ex.Message;
                AddHist(integracaoPdv, menssagem, IntegracaoPdvStatusEnum.ErroInterno, ttQuantidadeArquivos, string.Empty, string.Empty);
                throw new Exception(menssagem, ex);
            }
        }

        /// <summary>
        /// Counts and moves the XML files found in each subfolder of the year folder into
        /// integracaoPdv.Caminho, then deletes the emptied folders and the zip. The count includes
        /// files that failed to move. A move failure adds a history row without changing the
        /// record's status. Folder deletion errors are only logged.
        /// </summary>
        private int MoverArquivos(IntegracaoPdv integracaoPdv, string diretorioAno, string caminhoMovimento)
        {
            string[] subdirEntradas = Directory.GetDirectories(diretorioAno);

            var ttQuantidadeArquivos = 0;
            foreach (var subdirEntrada in subdirEntradas)
            {
                var arquivos = new List<FileInfo>();
                arquivos.AddRange(new DirectoryInfo(subdirEntrada)
                    .GetFiles("*.xml"));

                ttQuantidadeArquivos += arquivos.Count;

                foreach (FileInfo arquivo in arquivos)
                {
                    var caminhoDestino = Path.Combine(integracaoPdv.Caminho, arquivo.Name);
                    try
                    {
                        File.Exists(caminhoDestino);
                        // File.Delete does nothing for a missing file, and MoveTo throws when the
                        // target exists, so this delete lets a newer download replace an earlier
                        // copy.
                        File.Delete(caminhoDestino);
                        arquivo.MoveTo(caminhoDestino);
                    }
                    catch (Exception ex)
                    {
                        var menssagem = "Erro ao mover arquivo " + caminhoDestino + ". :: Erro: " + ex.Message;
                        AddHist(integracaoPdv, menssagem, IntegracaoPdvStatusEnum.ErroInterno);
                       
                    }
                }

                // Directory.Delete is not recursive here, so a subfolder still holding a failed
                // move or a non-XML file is kept and the error is logged.
                try
                {
                    // apaga o diretorio data.
                    Directory.Delete(subdirEntrada);
                }
                catch (Exception ex)
                {
                    Log.ErrorFormat("Erro ao deletar arquivo. Erro :: " + ex.Message);
                }
                
            }

            // If the year folder cannot be deleted, the zip deletion below is skipped as well. The
            // zip may already have been removed by ExtrairArquivos, and File.Delete does not throw
            // for a missing file.
            try
            {
                //apaga os diretorios e o arquivo zipado.
                File.Exists(diretorioAno);
                Directory.Delete(diretorioAno);

                File.Exists(caminhoMovimento);
                File.Delete(caminhoMovimento);
            }
            catch (Exception ex)
            {
                Log.ErrorFormat("Erro ao deletar arquivo. Erro :: " + ex.Message);
            }

            return ttQuantidadeArquivos;
        }

        /// <summary>
        /// Removes a previous extraction: it deletes the XML files in each subfolder, then each
        /// subfolder, then the root. Any non-XML file or deeper folder makes the non-recursive
        /// Directory.Delete throw, and nothing here catches it.
        /// </summary>
        private void DeletarDiretorio(string diretorioano)
        {
            string[] subdirEntradas = Directory.GetDirectories(diretorioano);

            foreach (var subdirEntrada in subdirEntradas)
            {
                var arquivos = new List<FileInfo>();
                arquivos.AddRange(new DirectoryInfo(subdirEntrada)
                    .GetFiles("*.xml"));

                foreach ( var arquivo in arquivos)
                {
                        var caminhoDestino = Path.Combine(subdirEntrada, arquivo.Name);
                        File.Exists(caminhoDestino);
                        File.Delete(caminhoDestino);
                }
                
                Directory.Delete(subdirEntrada);
            }
            Directory.Delete(diretorioano);
        }

        /// <summary>
        /// Extracts the zip's XML entries into the zip's own folder and then deletes the zip. The
        /// first two characters of each entry's folder name the top folder it lands in; for an
        /// entry "24/05/a.xml" that is "24". An entry at the zip root has an empty folder name, so
        /// Substring throws, the error is rethrown, and the zip is kept.
        /// </summary>
        public void ExtrairArquivos(string caminhoMovimento)
        {

            string dirName = Path.GetDirectoryName(caminhoMovimento);

            var pastasApagadas = new List<string>();

            using (var zip = ZipFile.Read(caminhoMovimento))
            {
                foreach (var arq in zip.Entries)
                {
                    try
                    {
                        string pastaYYYYMM = Path.GetDirectoryName(arq.FileName);
                        var caminhoDeletar = Path.Combine(dirName, pastaYYYYMM.Substring(0, 2));

                        // Each top folder is cleared once per run, before its first entry is
                        // extracted, so stale files from an earlier run go away but files from
                        // this zip are not removed.
                        if (!pastasApagadas.Contains(caminhoDeletar))
                        {
                            if (Directory.Exists(caminhoDeletar))
                                DeletarDiretorio(caminhoDeletar);
                            pastasApagadas.Add(caminhoDeletar);
                        }

                        // Only .xml entries whose resolved path stays under dirName are extracted;
                        // entries whose ".." segments would resolve outside it are skipped.
                        if (arq.FileName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) &&
                            Path.GetFullPath(Path.Combine(dirName, arq.FileName))
                                .StartsWith(dirName, StringComparison.Ordinal))
                        {
                            // Extract recreates the entry's own folder path under dirName, which
                            // is the year and subfolder layout that MoverArquivos walks.
                            arq.Extract(dirName);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.ErrorFormat("Erro ao extrair arquivo. Erro :: " + ex.Message);
                        // One bad entry stops the whole extraction. The using block still closes
                        // the zip, but the File.Delete after it is not reached.
                        throw;
                    }
                }
            }

            //apaga o arquivo zipado.
            File.Delete(caminhoMovimento);
        }

        /// <summary>
        /// Extracts like ExtrairArquivos, but entry errors are only logged and skipped. Afterwards
        /// it flattens the result: XML files from the top folder's subfolders are moved straight
        /// into dirName, and then the subfolders, the zip and the top folder are deleted.
        /// </summary>
        public void ExtrairRemoverArquivos(string caminhoMovimento)
        {

            string dirName = Path.GetDirectoryName(caminhoMovimento);

            var pastasApagadas = new List<string>();
            // Keeps the folder of the last entry processed, so later steps handle only that
            // entry's top folder; an empty zip leaves it empty and the Substring after the loop
            // throws.
            string pastaYYYYMM = string.Empty;

            using (var zip = ZipFile.Read(caminhoMovimento))
            {
                try
                {
                    foreach (var arq in zip.Entries)
                    {
                        try
                        {

                            pastaYYYYMM = Path.GetDirectoryName(arq.FileName);
                            var caminhoDeletar = Path.Combine(dirName, pastaYYYYMM.Substring(0, 2));

                            if (!pastasApagadas.Contains(caminhoDeletar))
                            {
                                if (Directory.Exists(caminhoDeletar))
                                    DeletarDiretorio(caminhoDeletar);
                                pastasApagadas.Add(caminhoDeletar);
                            }

                            if (arq.FileName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) &&
                                Path.GetFullPath(Path.Combine(dirName, arq.FileName))
                                    .StartsWith(dirName, StringComparison.Ordinal))
                            {
                                arq.Extract(dirName);
                            }

                        }
                        catch (Exception ex)
                        {
                            Log.ErrorFormat("Erro ao extrair arquivo. Erro :: " + ex.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.ErrorFormat("Erro ao extrair arquivo. Erro :: " + ex.Message);
                }
            }

            //move o arquivo xml para o diretorio ate base e deleta os demo diretorios.
            string dirXml = Path.Combine(dirName, pastaYYYYMM.Substring(0, 2));
            // Throws if the top folder was never created, for example when no entry was extracted.
            var diretorios = Directory.GetDirectories(dirXml);

            foreach (var diretorio in diretorios)
            {
                var arquivos = new List<FileInfo>();
                arquivos.AddRange(new DirectoryInfo(diretorio)
                    .GetFiles("*.xml"));

                foreach (FileInfo arquivo in arquivos)
                {
                    var caminhoDestino = Path.Combine(dirName, arquivo.Name);

                    File.Exists(caminhoDestino);
                    File.Delete(caminhoDestino);
                    // Files with the same name in different subfolders overwrite each other, and
                    // the one moved last is kept in dirName.
                    arquivo.MoveTo(caminhoDestino);
                }
            }
            // Deletion runs in a separate loop after every move has finished. A folder that still
            // holds non-XML files fails to delete, and the error is logged.
            foreach (var diretorio in diretorios)
            {
                try
                {
                    // apaga o diretorio data.
                    Directory.Delete(diretorio);
                }
                catch (Exception ex)
                {
                    Log.ErrorFormat("Erro ao extrair arquivo. Erro :: " + ex.Message);
                }
            }
            
            //apaga o arquivo zipado.
            File.Exists(caminhoMovimento);
            File.Delete(caminhoMovimento);

            //apaga os diretorio demonstrativo.
            File.Exists(dirXml);
            // Not caught: this throws if a subfolder could not be deleted, because the top folder
            // is then not empty.
            Directory.Delete(dirXml);
        }

        /// <summary>
        /// Does nothing for records without an Id. Otherwise it updates the record and then adds a
        /// history row. A status of Nenhum leaves the record's status unchanged, and a non-empty
        /// hash replaces the stored one. For example, ConsultaUrl with hash "abc" sets both the
        /// status and the hash.
        /// </summary>
        private void AddHist(IntegracaoPdv integracaoPdv, string desc, IntegracaoPdvStatusEnum statusEnum, int qtArquivos,
           string url, string codigohash)
        {

            if (integracaoPdv.Id <= 0)
                return;

            if (statusEnum != IntegracaoPdvStatusEnum.Nenhum)
                integracaoPdv.StatusEnum = statusEnum;

            if (!String.IsNullOrEmpty(codigohash))
            {
                integracaoPdv.Hash = codigohash;
            }
            // The record is saved before the history row is added, so a failure in Add leaves the
            // status change in place without its history row.
            integracaoPdv.Update();

            var integracaoPdvHist = DBTaxOne.CreateObject<IntegracaoPdvHist>();
            integracaoPdvHist.InfDownloadEcfId = integracaoPdv.Id;
            integracaoPdvHist.Quantidade = qtArquivos;
            integracaoPdvHist.StatusIdEnum = statusEnum;
            integracaoPdvHist.Hist = desc;
            integracaoPdvHist.DateAdd = DataBaseAdapter.GetServerDate();
            integracaoPdvHist.Url = url;
            integracaoPdvHist.UserName = Connection.Instance.ConnectionParameter.UserName;
            integracaoPdvHist.Machine = Environment.MachineName;
            integracaoPdvHist.Add();
        }

        /// <summary>
        /// Adds a history row with quantity 0 and no URL and leaves the record itself untouched; it
        /// is used for per-file move errors.
        /// </summary>
        private void AddHist(IntegracaoPdv integracaoPdv, string desc, IntegracaoPdvStatusEnum statusEnum)
        {

            if (integracaoPdv.Id <= 0)
                return;

            var integracaoPdvHist = DBTaxOne.CreateObject<IntegracaoPdvHist>();
            integracaoPdvHist.InfDownloadEcfId = integracaoPdv.Id;
            integracaoPdvHist.Quantidade = 0;
            integracaoPdvHist.StatusIdEnum = statusEnum;
            integracaoPdvHist.Hist = desc;
            integracaoPdvHist.DateAdd = DataBaseAdapter.GetServerDate();
            integracaoPdvHist.Url = string.Empty;
            integracaoPdvHist.UserName = Connection.Instance.ConnectionParameter.UserName;
            integracaoPdvHist.Machine = Environment.MachineName;
            integracaoPdvHist.Add();
        }
        #endregion
        #region métodos auxiliares
        /// <summary>
        /// Filters are optional: entidadeId of zero or less and the status Nenhum add no condition.
        /// A date condition is added when either bound is given, with the other bound passed as
        /// null.
        /// </summary>
        public List<IntegracaoPdv> ObterMovimento(int entidadeId, IntegracaoPdvStatusEnum status, DateTime? dateStart,
           DateTime? dateEnd)
        {
            var integracaoPdv = DBTaxOne.CreateObject<IntegracaoPdv>();
            var query = new TableQuery(integracaoPdv, false);

            if (dateStart != null || dateEnd != null)
                query.Where.Add(new QueryParam(integracaoPdv.Collumns[IntegracaoPdv.FieldsName.DateAdd], dateStart,
                    dateEnd));

            if (entidadeId > 0)
                query.Where.Add(new QueryParam(integracaoPdv.Collumns[IntegracaoPdv.FieldsName.EntidadeId],
                    entidadeId));

            if (status != IntegracaoPdvStatusEnum.Nenhum)
                query.Where.Add(new QueryParam(integracaoPdv.Collumns[IntegracaoPdv.FieldsName.StatusId],
                    status.To<int>()));

            return integracaoPdv.FillCollection<IntegracaoPdv>(query).ToList();
        }

        /// <summary>
        /// Returns the history rows of one record, newest first by DateAdd.
        /// </summary>
        public List<IntegracaoPdvHist> ObterMovimentoHist(long movimentoId)
        {
            var integracaoPdv = DBTaxOne.CreateObject<IntegracaoPdvHist>();
            var query = new TableQuery(integracaoPdv, false);

            query.Where.Add(new QueryParam(integracaoPdv.Collumns[IntegracaoPdvHist.FieldsName.InfDownloadEcfId],
                movimentoId));

            query.OrderBy.Add(new OrderBy(new QueryParam(integracaoPdv.Collumns[IntegracaoPdvHist.FieldsName.DateAdd]),
                eOrder.Desc));

            return integracaoPdv.FillCollection<IntegracaoPdvHist>(query).ToList();
        }
        #endregion ::fim métodos auxiliares
        #region métodos auxiliares - verificar
        //métodos auxiliares 
        /// <summary>
        /// Verifica se o diretorio existe e o arquivo.
        /// </summary>
        /// <param name="nomeArquivo"></param>
        private void ValidarDiretorio(string nomeArquivo)
        {
            string nomeDiretorio = Path.GetDirectoryName(nomeArquivo);
            if (string.IsNullOrWhiteSpace(nomeDiretorio))
                throw new Exception("Não foi encontrado diretório raiz para o arquivo: {0}".Fmt(nomeDiretorio));

            if (!File.Exists(nomeArquivo))
                throw new Exception("Não foi encontrado arquivo no diretório raiz para o arquivo: {0}".Fmt(nomeDiretorio));
        }
        #endregion ::fim métodos auxiliares
    }
}
