/*
 * Writes a text file from the sp_ECD procedure. Execute looks up the entity and builds a file name
 * from its CNPJ or CPF, the DateEnd year and the current time. It then runs the query produced by
 * SqlQueryGenerator.GetExecute and writes each string the reader callback receives as one line.
 * The seven TableAdapterField parameters are filled through properties, with Computador and
 * Usuario defaulted in the constructor from the machine name and the connection's user. Directory,
 * Entidade and DateEnd must be set before Execute, because the file name and the entity lookup
 * depend on them.
 */
using Obberel.DI;
using Obberel.DI.Extentiosn;
using System;
using System.Data;
using System.IO;
using System.Text;
using GaldeZa.DI.Entidades;
using TaxOne.Tipos;

namespace GaldeZa.DI.Script
{
    /// <summary>
    /// Cria a procedure para ler os dados do DataBase que será gerado em txt para o ECD
    /// </summary>
    public class sp0200_ECD : TaxOneStoredProcedure
    {
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            /// <summary>
            /// DateStart and DateEnd are passed under the names DtIni and DtFin, which differ from
            /// their property names.
            /// </summary>
            public static readonly string DateStart = "DtIni";
            public static readonly string DateEnd = "DtFin";
            public static readonly string RegistroI075 = "RegistroI075";
            public static readonly string GerarCentroCusto = "GerarCentroCusto";
        }

        public sp0200_ECD() : base("sp_ECD", "sp0200_ECD")
        {
            SetDefaulValues();
        }

        /// <summary>
        /// Every field in this class passes null as its description instead of a FieldsDescription
        /// entry.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(
                                                FieldsName.Computador,
                                                null/*descrição*/,
                                                100); //<---- será passado por .NET (usar MachineName)

        /// <summary>
        /// Usuario is string-valued here (integer overload 100), so SetDefaulValues converts the
        /// internal key to text before storing it.
        /// </summary>
        private TableAdapterField m_Usuario = new TableAdapterField(
                                                FieldsName.Usuario,
                                                null/*descrição*/,
                                                100);//<-- será passado por .NET (vou criar a gestão no C#)

        private TableAdapterField m_Entity = new TableAdapterField(
                                                FieldsName.Entidade,
                                                null/*descrição*/,
                                                DbType.Int32);//<-- será passado por .NET (vou criar a gestão no C#)

        private TableAdapterField m_DateStart = new TableAdapterField(
                                                FieldsName.DateStart,
                                                null/*descrição*/,
                                                System.Data.DbType.DateTime);
        private TableAdapterField m_DateEnd = new TableAdapterField(
                                                FieldsName.DateEnd,
                                                null/*descrição*/,
                                                System.Data.DbType.DateTime);

        /// <summary>
        /// RegistroI075 and GerarCentroCusto are Int32 values exposed as int properties, not bool.
        /// </summary>
        private TableAdapterField m_RegistroI075 = new TableAdapterField(
                                                FieldsName.RegistroI075,
                                                null/*descrição*/,
                                                System.Data.DbType.Int32);
        private TableAdapterField m_GerarCentroCusto = new TableAdapterField(
                                                FieldsName.GerarCentroCusto,
                                                null/*descrição*/,
                                                System.Data.DbType.Int32);

    
        /// <summary>
        /// Computador que esta gerando o ECD
        /// </summary>
        public string Computador
        {
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }

        /// <summary>
        /// Usuario que esta gerando ECD
        /// </summary>
        public string Usuario
        {
            get { return m_Usuario.GetString(); }
            set { m_Usuario.Value = value; }
        }

        /// <summary>
        /// Entidade que esta gerando o ECD
        /// </summary>
        public int Entidade
        {
            get { return m_Entity.GetInt32(); }
            set { m_Entity.Value = value; }
        }

        /// <summary>
        /// Selecionar a partir da Data
        /// </summary>
        public DateTime DateStart
        {
            get { return m_DateStart.GetDateTime(); }
            set { m_DateStart.Value = value; }
        }

        /// <summary>
        /// Selecionar até a Data.
        /// </summary>
        public DateTime DateEnd
        {
            get { return m_DateEnd.GetDateTime(); }
            set { m_DateEnd.Value = value; }
        }

        public int RegistroI075
        {
            get { return m_RegistroI075.GetInt32(); }
            set { m_RegistroI075.Value = value; }
        }
        public int GerarCentroCusto
        {
            get { return m_GerarCentroCusto.GetInt32(); }
            set { m_GerarCentroCusto.Value = value; }
        }

        /// <summary>
        /// Same lookup as in the movement class: the user named in the connection parameters is
        /// searched in the company database, with 0 as the fallback.
        /// </summary>
        private void SetDefaulValues()
        {
            Obberel.DI.B1.Users.User user = new Obberel.DI.B1.Users.User(Connection.Instance.ConnectionParameter.CompanyDb);
            int InternalUser = 0;
            if (user.GetByKey(Connection.Instance.ConnectionParameter.UserName))
            {
                InternalUser = user.InternalK; 
            }
            // Example: an InternalK of 7 is stored as "7"; when GetByKey returns false, the
            // parameter becomes "0".
            this.Usuario = Convert.ToString(InternalUser);
            this.Computador = System.Environment.MachineName;
        }

        /// <summary>
        /// Target folder for the output; Path.Combine in GetFileName throws ArgumentNullException
        /// if it is still null.
        /// </summary>
        public string Directory { get; set; }
        /// <summary>
        /// Declared without parameters, so it overloads rather than overrides the base
        /// Execute(bool); a call through a TaxOneStoredProcedure reference runs the base method and
        /// writes no file. It returns true whenever it finishes, and errors surface only as
        /// exceptions.
        /// </summary>
        public bool Execute()
        {
			// Loads the Entidade record whose key equals the Entidade property; its CNPJ, or its
			// CPF when CNPJ is null, goes into the file name.
			var entidade = DBTaxOne.GetByKey<Entidade>(Entidade, "Entidade");

            string fileName = GetFileName(Directory, entidade.CNPJ ?? entidade.CPF);
            // The name carries the current time to the second, so a file of that name exists only
            // when an earlier run for the same entity and year produced it in the same second.
            if(File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            // Item1 is passed to Connection.Query as the query and Item2 as its last argument.
            var tuple = SqlQueryGenerator.GetExecute(this);

            // Opened with append false and ISO-8859-1 encoding, so the file is created or
            // truncated before the query runs; if Query throws, whatever was written so far stays
            // on disk.
            using (StreamWriter streamWrite = new StreamWriter(fileName, false, Encoding.GetEncoding("iso-8859-1")))
            {

                // Complete is reached only when Query returns without an exception.
                using (Obberel.DI.TransManager trans = TransManager.GetTrans())
                {
                    Connection.Instance.Query(tuple.Item1,
                    (StreamWriter streamWriteIn, IDataReader reader) =>
                    {
                        // Reads the ResultDefault.Conteudo column as a string; WriteLine then ends
                        // it with the writer's newline.
                        var result = reader.Field<string>(ResultDefault.Conteudo);
                        streamWriteIn.WriteLine(result);
                    },
                    streamWrite,
                    tuple.Item2);

                    trans.Complete();
                }
            }
            return true;
        }

        /// <summary>
        /// Builds ECD_ANO_&lt;DateEnd year&gt;_CNPJ_&lt;cnpj after NoSimbols&gt;_GERADO_EM_&lt;now
        /// as yyyyMMdd_HHmmss&gt;.txt inside pPath.
        /// </summary>
        public string GetFileName(string pPath, string cnpj)
        {
            var fileName = "ECD";


            // DateTime.Now is local time; the year segment comes from DateEnd, not from the moment
            // of generation.
            fileName = string.Format("{0}_ANO_{1}_CNPJ_{2}_GERADO_EM_{3:yyyyMMdd_HHmmss}", fileName, DateEnd.Year, cnpj.NoSimbols(), DateTime.Now);

            return Path.Combine(pPath, fileName + ".txt");
        }
    }
}
