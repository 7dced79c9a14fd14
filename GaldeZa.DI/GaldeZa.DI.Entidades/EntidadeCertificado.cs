/*
 * Maps an EntidadeCertificado row that describes an entity's digital certificate and loads the
 * matching X509Certificate2. The source is chosen by ModoDeUsoDoCertificadoEnum: an archive stored
 * in the database, a file path, or the current user's or local machine's personal store. The
 * password sits encrypted in Password under a key taken from Certificado, so those two fields must
 * change together. In database mode, adding the row first adds a pending Archive and records its
 * id. Removing the row passes that id to ArchiveService.RemoveIfExists. Saved records load
 * certificate data through a cache, and new ones load directly.
 */
using System;
using System.Data;
using System.Security.Cryptography.X509Certificates;
using GaldeZa.DI.Archives;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.LogTables;
using GaldeZa.Tipos;
using Obberel.DI;


namespace GaldeZa.DI.Entidades
{
    public class EntidadeCertificado : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "EntidadeCertificado";

        }

        public struct FieldsName
        {
            public readonly static string Id = "Id";

            public readonly static string EntidadeId = "EntidadeId";

            public readonly static string ModeloDoCertificadoId = "ModeloDoCertificadoId";

            public readonly static string ModoDeUsoDoCertificadoId = "ModoDeUsoDoCertificadoId";

            public readonly static string Certificado = "Certificado";

            public readonly static string SerialDoCeriticado = "SerialDoCeriticado";

            public readonly static string Password = "Password";

            public readonly static string NomeDoArquivo = "NomeDoArquivo";

            public readonly static string DataExpiracao = "DataExpiracao";

            public readonly static string ArchiveId = "ArchiveId";

            public readonly static string NomeDaMaquina = "NomeDaMaquina";

            public readonly static string CreateBy = "CreateBy";

            public readonly static string CreateOn = "CreateOn";

            public readonly static string ModifyBy = "ModifyBy";

            public readonly static string ModifyOn = "ModifyOn";

        }

        public struct FieldsDescription
        {
            public readonly static string Id = "Nº";

            public readonly static string EntidadeId = "Código da Entidade";

            public readonly static string ModeloDoCertificadoId = "Modelo do Certificado";

            public readonly static string ModoDeUsoDoCertificadoId = "Modo de Uso (Instalação)";

            public readonly static string Certificado = "Certificado";

            public readonly static string SerialDoCeriticado = "N° Serial";

            public readonly static string Password = "Password";

            public readonly static string NomeDoArquivo = "Nome do Arquivo";

            public readonly static string DataExpiracao = "Data de Expiração";

            public readonly static string ArchiveId = "N° do Arquivo";

            public readonly static string NomeDaMaquina = "Nome da Máquina";

            public readonly static string CreateBy = "Incluído por";

            public readonly static string CreateOn = "Data de Inclusão";

            public readonly static string ModifyBy = "Alterado por";

            public readonly static string ModifyOn = "Data de Alteração";

        }


        /// <summary>
        /// Id is the only field built with the DbType.Int32, 11, 0, true, true overload. Password
        /// receives the encrypted form whenever it is written through SenhaDescriptografada.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        private readonly TableAdapterField m_ModeloDoCertificadoId = new TableAdapterField(FieldsName.ModeloDoCertificadoId, FieldsDescription.ModeloDoCertificadoId, DbType.Int32);

        private readonly TableAdapterField m_ModoDeUsoDoCertificadoId = new TableAdapterField(FieldsName.ModoDeUsoDoCertificadoId, FieldsDescription.ModoDeUsoDoCertificadoId, DbType.Int32);

        /// <summary>
        /// Certificado holds the subject name once AtualizarDadosDoCertificado has run. It also
        /// supplies the key that encrypts Password.
        /// </summary>
        private readonly TableAdapterField m_Certificado = new TableAdapterField(FieldsName.Certificado, FieldsDescription.Certificado, 4000);

        private readonly TableAdapterField m_SerialDoCeriticado = new TableAdapterField(FieldsName.SerialDoCeriticado, FieldsDescription.SerialDoCeriticado, 400);

        private readonly TableAdapterField m_Password = new TableAdapterField(FieldsName.Password, FieldsDescription.Password, 2000);

        private readonly TableAdapterField m_NomeDoArquivo = new TableAdapterField(FieldsName.NomeDoArquivo, FieldsDescription.NomeDoArquivo, 4000);

        private readonly TableAdapterField m_DataExpiracao = new TableAdapterField(FieldsName.DataExpiracao, FieldsDescription.DataExpiracao, DbType.Date);

        private readonly TableAdapterField m_ArchiveId = new TableAdapterField(FieldsName.ArchiveId, FieldsDescription.ArchiveId, DbType.Int32);

        private readonly TableAdapterField m_NomeDaMaquina = new TableAdapterField(FieldsName.NomeDaMaquina, FieldsDescription.NomeDaMaquina, 1000);

        private readonly TableAdapterField m_CreateBy = new TableAdapterField(FieldsName.CreateBy, FieldsDescription.CreateBy, 200);

        private readonly TableAdapterField m_CreateOn = new TableAdapterField(FieldsName.CreateOn, FieldsDescription.CreateOn, DbType.DateTime);

        private readonly TableAdapterField m_ModifyBy = new TableAdapterField(FieldsName.ModifyBy, FieldsDescription.ModifyBy, 200);

        private readonly TableAdapterField m_ModifyOn = new TableAdapterField(FieldsName.ModifyOn, FieldsDescription.ModifyOn, DbType.DateTime);

        /// <summary>
        /// Handlers are wired before the log-relation call and SetAutoLog(false). The copy
        /// constructor chains here, so copies get them too.
        /// </summary>
        public EntidadeCertificado(): base(Definition.TableName, true)
        {
            this.OnBeforeAdd += new TableAdapterEventHandler(EntidadeCertificado_OnBeforeAdd);
            this.OnBeforeRemove += EntidadeCertificado_OnBeforeRemove;
            ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);

            SetAutoLog(false);
        }

        private void EntidadeCertificado_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            // An ArchiveId of 0 means no archive is linked, so nothing is removed. Otherwise the
            // linked archive goes to RemoveIfExists from this before-remove handler.
            if (ArchiveId != 0)
            {
                ArchiveService.RemoveIfExists(ArchiveId);
            }
        }

        public EntidadeCertificado(EntidadeCertificado pEntidadeCertificado) : this()
        {
            CopyBy(pEntidadeCertificado);
        }

        /// <summary>
        /// Stamps machine, date and user on every add. Only in database mode, with a pending
        /// Archive still in state New, does it add that archive and copy the new Id into ArchiveId
        /// so the row points at it. Any other mode, a null archive, or one already saved leaves
        /// ArchiveId unchanged.
        /// </summary>
        private void EntidadeCertificado_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            AtribuirDadosDoUsuarioLogado();
            if (ModoDeUsoDoCertificadoEnum != ModoDeUsoDoCertificadoEnum.ArmazenadoNoBanco) return;

            if (NovoArchiveDoCertificado == null) return;
            if (NovoArchiveDoCertificado.StateRecord != eState.New) return;

            try
            {
                NovoArchiveDoCertificado.Add();
                ArchiveId = NovoArchiveDoCertificado.Id;
            }
            catch
            {
                // If the archive add fails, its state is set back to New before rethrowing. A
                // retried add of this record then passes the New check above and tries the archive
                // again.
                if (NovoArchiveDoCertificado != null)
                {
                    NovoArchiveDoCertificado.StateRecord = eState.New;
                }

                throw;
            }
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public int ModeloDoCertificadoId
        {
            get { return m_ModeloDoCertificadoId.GetInt32(); }
            set { m_ModeloDoCertificadoId.Value = value; }
        }

        /// <summary>
        /// Casts the stored integer directly, so an id with no matching member yields an unnamed
        /// enum value rather than an error. The setter stores the member's integer via
        /// To&lt;int&gt;.
        /// </summary>
        public ModeloCertificadoEnum ModeloDoCertificadoEnum
        {
            get { return (ModeloCertificadoEnum)ModeloDoCertificadoId; }
            set { ModeloDoCertificadoId = value.To<int>(); }
        }

        public int ModoDeUsoDoCertificadoId
        {
            get { return m_ModoDeUsoDoCertificadoId.GetInt32(); }
            set { m_ModoDeUsoDoCertificadoId.Value = value; }
        }

        /// <summary>
        /// Uses the same direct cast. An unknown stored mode makes CarregarCertificado throw
        /// ArgumentOutOfRangeException, and ObterEAbrirStore rejects it as well.
        /// </summary>
        public ModoDeUsoDoCertificadoEnum ModoDeUsoDoCertificadoEnum
        {
            get { return (ModoDeUsoDoCertificadoEnum)ModoDeUsoDoCertificadoId; }
            set { ModoDeUsoDoCertificadoId = value.To<int>(); }
        }

        /// <summary>
        /// The setter is private. Certificado changes only through AtualizarDadosDoCertificado or
        /// the blank-value default in SenhaDescriptografada, because changing it alters the
        /// password's key.
        /// </summary>
        public string Certificado
        {
            get { return m_Certificado.GetString(); }
            private set { m_Certificado.Value = value; }
        }

        public string SerialDoCeriticado
        {
            get { return m_SerialDoCeriticado.GetString(); }
            set { m_SerialDoCeriticado.Value = value; }
        }

        public string Password
        {
            get { return m_Password.GetString(); }
            set { m_Password.Value = value; }
        }

        public string NomeDoArquivo
        {
            get { return m_NomeDoArquivo.GetString(); }
            set { m_NomeDoArquivo.Value = value; }
        }

        public DateTime DataExpiracao
        {
            get { return m_DataExpiracao.GetDateTime(); }
            set { m_DataExpiracao.Value = value; }
        }

        public int ArchiveId
        {
            get { return m_ArchiveId.GetInt32(); }
            set { m_ArchiveId.Value = value; }
        }

        public string NomeDaMaquina
        {
            get { return m_NomeDaMaquina.GetString(); }
            set { m_NomeDaMaquina.Value = value; }
        }

        public string CreateBy
        {
            get { return m_CreateBy.GetString(); }
            set { m_CreateBy.Value = value; }
        }

        public DateTime CreateOn
        {
            get { return m_CreateOn.GetDateTime(); }
            set { m_CreateOn.Value = value; }
        }

        public string ModifyBy
        {
            get { return m_ModifyBy.GetString(); }
            set { m_ModifyBy.Value = value; }
        }

        public DateTime ModifyOn
        {
            get { return m_ModifyOn.GetDateTime(); }
            set { m_ModifyOn.Value = value; }
        }

        /// <summary>
        /// Holds the archive waiting to be saved with the row. It is not a table column, and only
        /// the before-add handler consumes it.
        /// </summary>
        public Archive NovoArchiveDoCertificado { get; set; }

        public void Validar()
        {
            ValidarSenha();
        }

        /// <summary>
        /// True for the database and file modes, whose loaders open a file with the decrypted
        /// password. The store modes search by serial number and use no password.
        /// </summary>
        public bool DeveriaInformaSenha()
        {
            return ModoDeUsoDoCertificadoEnum == ModoDeUsoDoCertificadoEnum.ArmazenadoNoBanco 
                || ModoDeUsoDoCertificadoEnum == ModoDeUsoDoCertificadoEnum.DeUmArquivo;
        }

        /// <summary>
        /// Dispatches on the stored mode. Database and file modes open a file with the decrypted
        /// password, both store modes search by serial number, and any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public X509Certificate2 CarregarCertificado()
        {
            switch (ModoDeUsoDoCertificadoEnum)
            {
                case ModoDeUsoDoCertificadoEnum.ArmazenadoNoBanco:
                    return CarregarCertificadoDoBanco();

                case ModoDeUsoDoCertificadoEnum.UsuarioCorrente:
                case ModoDeUsoDoCertificadoEnum.MaquinaCorrente:
                    return CarregarCertificadoDoStore();

                case ModoDeUsoDoCertificadoEnum.DeUmArquivo:
                    return CarregarCertificadoDoArquivo(NomeDoArquivo);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Refreshes the stored subject name, serial and expiry from a certificate. When none is
        /// passed, it loads one according to the current mode.
        /// </summary>
        public void AtualizarDadosDoCertificado(X509Certificate2 certificate2 = null)
        {
            if (certificate2 == null)
            {
                certificate2 = CarregarCertificado();
            }

            // Reads the plain password before Certificado changes and writes it back afterwards,
            // because the encryption key comes from Certificado. Without this, the old ciphertext
            // would be decrypted with the new subject's key. For example, a password saved while
            // Certificado was "Nao Informado" is re-encrypted under the new subject name.
            var senhaOriginal = SenhaDescriptografada;
            Certificado = certificate2.SubjectName.Name;
            SenhaDescriptografada = senhaOriginal;
            SerialDoCeriticado = certificate2.SerialNumber;
            DataExpiracao = certificate2.GetExpirationDateString().To<DateTime>();
            AtribuirDadosDoUsuarioLogado();
        }

        /// <summary>
        /// Overwrites NomeDaMaquina, CreateOn and CreateBy on each call, using the database
        /// server's clock and the connection's user name. It runs both on add and whenever the
        /// certificate data is refreshed.
        /// </summary>
        void AtribuirDadosDoUsuarioLogado()
        {
            NomeDaMaquina = Environment.MachineName;
            CreateOn = DataBaseAdapter.GetServerDate();
            CreateBy = Connection.Instance.ConnectionParameter.UserName;
        }

        /// <summary>
        /// Rewraps any failure, including the not-found exception thrown inside the try. A message
        /// containing the wrong-password text becomes a short password error. Anything else is
        /// rethrown as a new Exception with the same message and the original as its inner
        /// exception.
        /// </summary>
        public X509Certificate2 CarregarCertificadoDoArquivo(string nomeDoArquivo)
        {
            try
            {
                if (!System.IO.File.Exists(nomeDoArquivo))
                {
                    throw new Exception("Certificado digital não encontrado no caminho [" + nomeDoArquivo + "]!");
                }

                return new X509Certificate2(nomeDoArquivo, SenhaDescriptografada);
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("A senha de rede especificada não está correta"))
                {
                    throw new Exception("A senha do certificado está incorreta.");
                }

                throw new Exception(ex.Message, ex);
            }
        }

       

        /// <summary>
        /// A new record has no archive yet, so it reads the file named in NomeDoArquivo. A saved
        /// record asks ArchiveService.SaveFileAt for a path to the stored archive and loads from
        /// there.
        /// </summary>
        public X509Certificate2 CarregarCertificadoDoBanco()
        {
            var nomeDoArquivo = NomeDoArquivo;

            if (StateRecord != eState.New)
            {
                nomeDoArquivo = ArchiveService.SaveFileAt(ArchiveId);
            }

            return CarregarCertificadoDoArquivo(nomeDoArquivo);
        }

        /// <summary>
        /// Walks the opened store and returns the first certificate whose serial equals
        /// SerialDoCeriticado, ignoring case and skipping entries without a serial. With no match,
        /// it throws an error quoting the serial in upper case. Modes other than current user and
        /// current machine are rejected in ObterEAbrirStore before the search starts.
        /// </summary>
        public X509Certificate2 CarregarCertificadoDoStore()
        {
            var enumerator =  ObterEAbrirStore().Certificates.GetEnumerator();

            while (enumerator.MoveNext())
            {
                var certificado = enumerator.Current;

                if (certificado.SerialNumber == null) continue;
                if (!certificado.SerialNumber.ToUpper().Equals(SerialDoCeriticado.ToUpper(), StringComparison.InvariantCultureIgnoreCase)) continue;

                return certificado;
            }

            throw new Exception("Certificado digital nº " + SerialDoCeriticado.ToUpper() + " não encontrado!");
        }

        /// <summary>
        /// Compares the decrypted stored password with ConfirmacaoDaSenha. That is a plain
        /// property, not a column, so it only holds what was entered on this object.
        /// </summary>
        public bool SenhaConfirmada()
        {
            return SenhaDescriptografada == ConfirmacaoDaSenha;
        }

        public string ConfirmacaoDaSenha { get; set; }
        
        /// <summary>
        /// Uses the same condition as DeveriaInformaSenha. ValidarSenha relies on it to skip the
        /// store modes.
        /// </summary>
        public bool UsoDoArquivo
        {
            get { return ModoDeUsoDoCertificadoEnum == ModoDeUsoDoCertificadoEnum.ArmazenadoNoBanco || ModoDeUsoDoCertificadoEnum == ModoDeUsoDoCertificadoEnum.DeUmArquivo; }
        }

        /// <summary>
        /// The getter decrypts Password and the setter encrypts into it, both keyed by
        /// Certificado.MaxLength(15). A blank Certificado is first replaced by "Nao Informado" so
        /// the key is never blank. As a result, setting a password on an empty record also fills
        /// Certificado.
        /// </summary>
        public string SenhaDescriptografada {

            get { return Password.Decrypt(Certificado.MaxLength(15)); }

            set
            {

                if (string.IsNullOrWhiteSpace(Certificado))
                {
                    Certificado = "Nao Informado";
                }
                Password = value.Encrypt(Certificado.MaxLength(15));

            }
        }

        /// <summary>
        /// Applies only to the database and file modes. The decrypted password must be non-blank
        /// and equal to ConfirmacaoDaSenha, or it throws. Validar runs only this check.
        /// </summary>
        public void ValidarSenha()
        {
            if (!UsoDoArquivo)
                return;
                  
            if (String.IsNullOrWhiteSpace(SenhaDescriptografada))
            {
                throw new Exception("A senha não pode ser em branco.");
            }
            if (!SenhaConfirmada())
            {
                throw new Exception("A confirmação não confere com a senha digitada.");
            }
        }

        /// <summary>
        /// Maps current user to StoreLocation.CurrentUser and current machine to LocalMachine, and
        /// rejects every other mode. OpenExistingOnly makes Open fail instead of creating a missing
        /// personal store. The caller receives the store already open.
        /// </summary>
        public X509Store ObterEAbrirStore()
        {
            StoreLocation storeLocation;
            switch (ModoDeUsoDoCertificadoEnum)
            {
                case ModoDeUsoDoCertificadoEnum.UsuarioCorrente:
                    storeLocation = StoreLocation.CurrentUser;
                    break;

                case ModoDeUsoDoCertificadoEnum.MaquinaCorrente:
                    storeLocation = StoreLocation.LocalMachine;
                    break;


                default: throw new ArgumentOutOfRangeException("ModoDeUsoDoCertificadoEnum", "O Store somente é possível para Usuario Corrente ou Maquina Corrente");
            }

            X509Store store = new X509Store(StoreName.My, storeLocation);
            store.Open(OpenFlags.OpenExistingOnly);
            return store;
        }

        /// <summary>
        /// New records skip the cache and load from NomeDoArquivo on every call. Saved records go
        /// through CacheDeCertificados.ObterOuCarregar, which is given the uncached loader to call
        /// when needed.
        /// </summary>
        public DadosDoCertificado CarregarDadosDoCertificado()
        {
            return StateRecord == eState.New
                ? CarregarDadosDoCertificadoSemCache() 
                : CacheDeCertificados.ObterOuCarregar(this , CarregarDadosDoCertificadoSemCache);
        }

        /// <summary>
        /// Resolves the file path the same way as CarregarCertificadoDoBanco, whatever the mode. It
        /// loads the certificate with the decrypted password and returns the path, plain password
        /// and certificate together.
        /// </summary>
        private DadosDoCertificado CarregarDadosDoCertificadoSemCache()
        {
            var nomeDoArquivo = NomeDoArquivo;

            if (StateRecord != eState.New)
            {
                nomeDoArquivo = ArchiveService.SaveFileAt(ArchiveId);
            }

            var certificado = CarregarCertificadoDoArquivo(nomeDoArquivo);

            return new DadosDoCertificado(){Caminho = nomeDoArquivo, Senha = SenhaDescriptografada, Certificado = certificado};
        }


        
    }
}
