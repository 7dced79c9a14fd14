/*
 * Moves archive content between the database and the file system, and turns byte arrays into
 * images. Save and LoadFileBy read a disk file into an Archive; Save also removes a previous
 * record through RemoveIfExists and then adds the new one. SaveFileAt goes the other way: it
 * writes a stored record into a folder and keeps its FileDate in step with the written file's
 * creation time. Remove and RemoveIfExists delete a record by Id.
 */
using System;
using System.Globalization;
using System.IO;
using System.Drawing;

namespace GaldeZa.DI.Archives
{
    public class ArchiveService
    {
        /// <summary>
        /// Decodes through a temporary Bitmap and returns a copy, because a Bitmap read from a
        /// stream needs that stream to stay open, and this stream is disposed on return. Any
        /// failure, including a null blob, yields null.
        /// </summary>
        public static Bitmap ByteToImageLogo(byte[] blob)
        {
            try
            {
                using (MemoryStream mStream = new MemoryStream())
                {
                    mStream.Write(blob, 0, blob.Length);
                    mStream.Seek(0, SeekOrigin.Begin);

                    using (Bitmap streamBitmap = new Bitmap(mStream))
                        return new Bitmap(streamBitmap);
                }
            }
            catch (System.Exception) { return null; }
    }

        /// <summary>
        /// Decodes the same way as ByteToImageLogo, but exceptions such as invalid image data or a
        /// null blob reach the caller.
        /// </summary>
        public static Bitmap ByteToImage(byte[] blob)
        {
            using (MemoryStream mStream = new MemoryStream())
            {
                mStream.Write(blob, 0, blob.Length);
                mStream.Seek(0, SeekOrigin.Begin);
                
                using (Bitmap streamBitmap = new Bitmap(mStream))
                    return new Bitmap(streamBitmap);
            }
        }

        /// <summary>
        /// Salva o arquivo do anexo na pasta temporária e joga no savePath informado.
        /// Caso não informado, usa a pasta temporária.
        /// </summary>
        /// <param name="archiveId">Id do Anexo.</param>
        /// <param name="savePath">Pasta onde o arquivo será salvo.</param>
        /// <param name="removeIfExists">Remove se existir na pasta.</param>
        /// <returns>Caminho do arquivo.</returns>
        public static string SaveFileAt(int archiveId, string savePath = null, bool removeIfExists = false)
        {
            if (string.IsNullOrWhiteSpace(savePath))
            {
                savePath = System.IO.Path.GetTempPath();
            }

            Archive archive = DBTaxOne.CreateObject<Archive>();
            archive.Id = archiveId;
            // An unknown archiveId returns an empty string and writes nothing.
            if (!archive.GetByKey())
                return string.Empty;


            string fileName = System.IO.Path.Combine(savePath, archive.FileName);
            FileInfo info = new FileInfo(fileName);
            // Deleting here sends the missing-file branch below to rewrite the file and refresh
            // FileDate.
            if (removeIfExists && info.Exists)
            {
                File.Delete(fileName);
            }

            info = new FileInfo(fileName);
            // When the target file is missing, it is written and its new creation time is stored
            // in FileDate. An existing file is rewritten only when its creation time and FileDate
            // differ as invariant-culture strings, which show whole seconds, so 10:00:00.2 and
            // 10:00:00.9 count as equal. In that rewrite, FileDate takes the creation time read
            // before writing.
            if (!info.Exists)
            {
                File.WriteAllBytes(fileName, archive.File.ToArray());
                info = new FileInfo(fileName);
                archive.FileDate = info.CreationTime;
                archive.Update();
            }

            else if (info.CreationTime.ToString(CultureInfo.InvariantCulture) != archive.FileDate.ToString(CultureInfo.InvariantCulture))
            {
                File.WriteAllBytes(fileName, archive.File.ToArray());
                archive.FileDate = info.CreationTime;
                archive.Update();
            }
            return fileName;
        }

        public static int Save(string fileName, int pRemoveOldId, bool shouldBeExists = false, int entityId = 0)
        {
            // With no file name and shouldBeExists false, the old record is removed and the id
            // passed in is returned unchanged. With shouldBeExists true, an empty name falls
            // through to the existence check and throws.
            if (string.IsNullOrEmpty(fileName) && !shouldBeExists)
            {
                RemoveIfExists(pRemoveOldId);
                return pRemoveOldId;
            }

            if (!File.Exists(fileName))
                throw new Exception($"Arquivo não existe no caminho [{fileName}]");

            RemoveIfExists(pRemoveOldId);
            Archive archive = DBTaxOne.CreateObject<Archive>();
            FileInfo info = new FileInfo(fileName);
            archive.FileDate = info.CreationTime;
            archive.FileType = info.Extension;

            string prefixEntidade = string.Empty;
            if (!string.IsNullOrEmpty(info.Name) && info.Name.Length >= 9)
            {
                prefixEntidade = info.Name.Substring(0, 9);
            }

            // The first nine characters are compared with the nine-character prefix "Entidade_",
            // and a name that already has it is kept as is. Otherwise entityId 5 with "nota.pdf"
            // gives "Entidade_5_nota.pdf", and entityId 0 keeps the plain name.
            if (entityId != 0 && prefixEntidade == "Entidade_")
                archive.FileName = $"{info.Name}";
            else
                archive.FileName = entityId != 0 ? $"Entidade_{entityId}_{info.Name}" : info.Name;
            archive.File = new MemoryStream(File.ReadAllBytes(fileName));
            archive.DirectoryName = info.DirectoryName;
            archive.Add();

            return archive.Id;
        }

        public static Archive LoadFileBy(string fileName)
        {
            if (!File.Exists(fileName))
                throw new Exception($"Arquivo não existe no caminho [{fileName}]");

            Archive archive = DBTaxOne.CreateObject<Archive>();
            FileInfo info = new FileInfo(fileName);
            archive.FileDate = info.CreationTime;
            archive.FileType = info.Extension;
            archive.FileName = info.Name;
            archive.File = new MemoryStream(File.ReadAllBytes(fileName));
            archive.DirectoryName = info.DirectoryName;

            return archive;
        }

        public static void Remove(int pId)
        {
            Archive archive = DBTaxOne.CreateObject<Archive>();
            archive.Id = pId;

            if (!archive.GetByKey())
                return;

            archive.Remove();
        }

        public static void RemoveIfExists(int pId)
        {
            // An Id of 0 is treated as no record and skipped, so Save can pass 0 when there is
            // nothing to replace.
            if (pId != 0)
                Remove(pId);
        }
    }
}
