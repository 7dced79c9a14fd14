/*
 * Maps one stored file to a row of the Archive table: six TableAdapterField members hold the
 * columns, and typed properties convert between those fields and .NET values. The file content is
 * kept inside its field as a byte array and is exposed as a MemoryStream. ArchiveService fills
 * that content from disk and writes it back out. The nested structs supply the column names and
 * labels that the field constructors receive.
 */
using System;
using System.Data;
using System.IO;
using Obberel.DI;

namespace GaldeZa.DI.Archives
{
    public class Archive : Obberel.DI.TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the DbType.Int32, 11, 0, true, true argument list. The
        /// other fields pass either a DbType or a single number.
        /// </summary>
        TableAdapterField m_Id = new TableAdapterField(Archive.FieldsName.Id, Archive.FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        TableAdapterField m_FileName = new TableAdapterField(Archive.FieldsName.FileName, Archive.FieldsDescription.FileName, 300);
        TableAdapterField m_FileDate = new TableAdapterField(Archive.FieldsName.FileDate, Archive.FieldsDescription.FileDate, DbType.DateTime);
        TableAdapterField m_FileType = new TableAdapterField(Archive.FieldsName.FileType, Archive.FieldsDescription.FileType, 10);
        TableAdapterField m_File = new TableAdapterField(Archive.FieldsName.File, Archive.FieldsName.File, DbType.Binary);
        TableAdapterField m_DirectoryName = new TableAdapterField(Archive.FieldsName.DirectoryName, Archive.FieldsDescription.DirectoryName, 500);

        public Archive()
            : base(Archive.Definition.TableName, false)
        {

        }

        /// <summary>
        /// Chains to the parameterless constructor so the table name is set up before the base
        /// CopyBy takes values from pArchive.
        /// </summary>
        public Archive(Archive pArchive) : this()
        {
            base.CopyBy<Archive>(pArchive);
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public string FileName
        {
            get { return m_FileName.GetString(); }
            set { m_FileName.Value = value; }
        }
        public DateTime FileDate
        {
            get { return m_FileDate.GetDateTime(); }
            set { m_FileDate.Value = value; }
        }
        public string FileType
        {
            get { return m_FileType.GetString(); }
            set { m_FileType.Value = value; }
        }
        /// <summary>
        /// Each get builds a fresh MemoryStream over the stored bytes, so every reader starts at
        /// position 0 and no two readers share a position. With no stored value, get returns an
        /// empty stream. The set stores value.ToArray(), which takes the whole stream whatever its
        /// Position is, and a null value throws.
        /// </summary>
        public MemoryStream File
        {

            get
            {
                if (m_File.Value != null)
                    return new MemoryStream((byte[])m_File.Value);

                return new MemoryStream();
            }
            set { m_File.Value = value.ToArray(); }
        }
        public string DirectoryName
        {
            get { return m_DirectoryName.GetString(); }
            set { m_DirectoryName.Value = value; }
        }

        public struct Definition
        {

            public static readonly string TableName = "Archive";

        }

        public struct FieldsName
        {

            public static readonly string Id = "Id";
            public static readonly string FileName = "FileName";
            public static readonly string FileDate = "FileDate";
            public static readonly string FileType = "FileType";
            public static readonly string File = "File";
            public static readonly string DirectoryName = "DirectoryName";

        }

        public struct FieldsDescription
        {

            public static readonly string Id = "Código";
            public static readonly string FileName = "Nome do Arquivo";
            public static readonly string FileDate = "Data";
            public static readonly string FileType = "Tipo";
            public static readonly string File = "Arquivo";
            public static readonly string DirectoryName = "Caminho";

        }

    }
}
