/*
 * Writes text or bytes to disk and moves documents into named subfolders beside their current
 * location, such as processados, erros or chave_duplicada. Both writing and moving pass the target
 * path through GetNewFileName, so a name already on disk is swapped for a numbered one. Moves take
 * the destination folder from the file's own directory, create it when needed and return the final
 * path. Callers need that returned path because it can differ from the name they asked for.
 */
using GaldeZa.Tipos;
using System;
using System.IO;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat
{
    public class FileService
    {
        /// <summary>
        /// Returns the path actually written, which gains a numeric suffix when pFileName already
        /// exists.
        /// </summary>
        public string WriteFile(string pFileName, string pTextFile)
        {
           var filename = GetNewFileName(pFileName) ;
            File.WriteAllText(filename, pTextFile);
            return filename;
        }
        
        public string WriteFile(string pFileName, byte[] pTextFile)
        {
            var filename = GetNewFileName(pFileName);
            File.WriteAllBytes(filename, pTextFile);
            return filename;
        }

        internal string MoveToError(string fileName)
        {
            return MoveTo(fileName, "erros");
        }

        public string MoveToProcessed(string fileName)
        {
            return MoveTo(fileName, "processados");
        }

        internal string MoveToNotValidXml(string fileName)
        {
            return MoveTo(fileName, "nao_e_um_xml_valido");
        }

        internal string MoveToDidntFindEntity(string fileName)
        {
            return MoveTo(fileName, "nao_encontrado_entidade");
        }

        public string MoveToDuplicate(string fileName)
        {
            return MoveTo(fileName, "chave_duplicada");
        }

        public string MoveToImportado(string fileName)
        {
            return MoveTo(fileName, "importados");
        }

        private string MoveTo(string fileName, string folderName)
        {
            // A missing source is not treated as an error: its path comes back unchanged and no
            // folder is created.
            if (!File.Exists(fileName))
            {
                return fileName;
            }

            string pathName = GetPathFrom(fileName, folderName);
            CreateFolderIfNotExists(pathName);
            var file = new FileInfo(fileName);
            // Example: C:\in\a.xml moved to processados becomes C:\in\processados\a.xml, or
            // C:\in\processados\a_1.xml if that name is already taken.
            var newName = GetNewFileName(Path.Combine(pathName, file.Name));

            file.MoveTo(newName);
            return newName;
        }

        private string GetPathFrom(string fileName, string folderName)
        {
            var path = Path.GetDirectoryName(fileName);
            // A bare name such as a.xml has an empty directory part, so there is no folder to put
            // the subfolder in.
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new Exception(
                    "Não foi encontrado diretório raiz para o arquivo: {0}".Fmt(fileName));
            }

            return Path.Combine(path, folderName);
        }

        public void CreateFolderIfNotExists(string directory)
        {
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        private string GetNewFileName(string pFileName)
        {
            FileInfo fileInfo = new FileInfo(pFileName);
            if (!fileInfo.Exists) return pFileName;

            string newName = string.Empty;
            // Tries name_1.ext, name_2.ext and so on up to name_199.ext, stopping at the first one
            // not on disk; the number goes before the extension.
            for (int i = 1; i < 200; i++)
            {
                newName = string.Format("{0}_{1}{2}",
                    Path.GetFileNameWithoutExtension(fileInfo.Name), i, fileInfo.Extension);
                newName = Path.Combine(fileInfo.DirectoryName, newName);


                if (!File.Exists(newName))
                {
                    break;
                }
            }

            return newName;

        }

        internal string Read(string fileName)
        {
            return File.ReadAllText(fileName);
        }
    }
}
