/*
 * Stores one settings row per entity for model 22 notes: e-mail sending over SMTP, automatic
 * printing, report layout, logo and PDF observation options, as a table adapter over the
 * NotaModelo22Config table. The constructor attaches Salvar to both OnBeforeAdd and
 * OnBeforeUpdate, so every add or update first runs ValidarConfiguracoes. Salvar then deletes
 * every other stored row with the same EntidadeId and saves or removes the logo archive, keeping
 * ImageArchiveId in step. Validation throws at once when no entity is set. Otherwise it gathers
 * messages from ValidaDadosDeEmail and the printer check, and MostrarErros joins them into one
 * exception that names the entity. Remover and Alterar act only on rows whose Id is positive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.NotaModelo22
{
    /// <summary>
    /// Each public property reads and writes one TableAdapterField, and the field objects hold the
    /// row's values.
    /// </summary>
    public class NotaModelo22Config : TableAdapter
    {
        public struct Definition
        {
            public static readonly string tableName = "NotaModelo22Config";
        }

        /// <summary>
        /// Column names; EntidadeId is also the filter key Salvar uses to find the entity's other
        /// rows.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string PermiteEnvioDeEmail = "PermiteEnvioDeEmail";
            public static readonly string EmailParaContatoDoPN = "EmailParaContatoDoPN";
            public static readonly string ServidorSMTP = "ServidorSMTP";
            public static readonly string Porta = "Porta";
            public static readonly string EmailDestino = "EmailDestino";
            public static readonly string AtivarTLS = "AtivarTLS";
            public static readonly string EmailRemetente = "EmailRemetente";
            public static readonly string Senha = "Senha";
            public static readonly string CopiaPara = "CopiaPara";
            public static readonly string AssuntoPersonalizado = "AssuntoPersonalizado";
            public static readonly string Assunto = "Assunto";
            public static readonly string MensagemPersonalizada = "MensagemPersonalizada";
            public static readonly string Mensagem = "Mensagem";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string ConfiguracoesHabilidadas = "ConfiguracoesHabilidadas";
            public static readonly string PermiteImpressaoAutomatica = "PermiteImpressaoAutomatica";
            public static readonly string Impressora = "Impressora";
            public static readonly string CaminhoDoDiretorio = "CaminhoDoDiretorio";
            public static readonly string Observacoes = "Observacoes";
            public static readonly string LayoutCrystalReports = "LayoutCrystalReports";
            public static readonly string LayoutCustomizado = "LayoutCustomizado";
            public static readonly string NomeDoArquivoImportado = "NomeDoArquivoImportado";
            public static readonly string Logotipo = "Logotipo";
            public static readonly string ImageArchiveId = "ImageArchiveId";
            public static readonly string LayoutPadrao = "LayoutPadrao";
            public static readonly string DiasAnterioresPeriodoAtual = "DiasAnterioresPeriodoAtual";
            public static readonly string ConcatenarObsObservacoesNoPdf = "ConcatenarObsObservacoesNoPdf";
            public static readonly string ConcatenarObsAberturaNoPdf = "ConcatenarObsAberturaNoPdf";
            public static readonly string ConcatenarObsEncerramentoNoPdf = "ConcatenarObsEncerramentoNoPdf";
        }

        /// <summary>
        /// Human-readable labels paired with each column, in Portuguese, used as the field
        /// descriptions.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string PermiteEnvioDeEmail = "Permite Envio De Email";
            public static readonly string EmailParaContatoDoPN = "Envio de E-mail Para Os Contatos Do parceiro de Negócio";
            public static readonly string AtivarTLS = "Ativar TLS";
            public static readonly string ServidorSMTP = "Servidor SMTP";
            public static readonly string Porta = "Porta";
            public static readonly string EmailDestino = "Email de Destino";
            public static readonly string EmailRemetente = "Email Remetente";
            public static readonly string Senha = "Senha";
            public static readonly string CopiaPara = "Copia Para";
            public static readonly string AssuntoPersonalizado = "Permite Assunto Personalizado";
            public static readonly string Assunto = "Assunto";
            public static readonly string MensagemPersonalizada = "Permite Mensagem Personalizada";
            public static readonly string Mensagem = "Mensagem";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PermiteImpressaoAutomatica = "Permite Impressao Automatica";
            public static readonly string Impressora = "Impressora";
            public static readonly string CaminhoDoDiretorio = "Caminho do diretório";
            public static readonly string ConfiguracoesHabilidadas = "Configuracoes Habilidadas";
            public static readonly string Observacoes = "Observações";
            public static readonly string LayoutCrystalReports = "Layout Crystal Reports";
            public static readonly string LayoutCustomizado = "Layout Customizado";
            public static readonly string NomeDoArquivoImportado = "Nome Do Arquivo Importado";
            public static readonly string Logotipo = "Logotipo Modelo 21/22";
            public static readonly string ImageArchiveId = "Id do Logotipo";
            public static readonly string LayoutPadrao = "Layout Padrão";
            public static readonly string DiasAnterioresPeriodoAtual = "Dias Anteriores Periodo Atual";
            public static readonly string ConcatenarObsObservacoesNoPdf = "Concatenar observações no PDF";
            public static readonly string ConcatenarObsAberturaNoPdf = "Concatenar observações de abertura no PDF";
            public static readonly string ConcatenarObsEncerramentoNoPdf = "Concatenar observações de encerramento no PDF";
        }
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, null, true, true);
        private readonly TableAdapterField m_PermiteEnvioDeEmail = new TableAdapterField(FieldsName.PermiteEnvioDeEmail, FieldsDescription.PermiteEnvioDeEmail, DbType.Boolean);
        private readonly TableAdapterField m_EmailParaContatoDoPN = new TableAdapterField(FieldsName.EmailParaContatoDoPN, FieldsDescription.EmailParaContatoDoPN, DbType.Boolean);
        private readonly TableAdapterField m_ServidorSMTP = new TableAdapterField(FieldsName.ServidorSMTP, FieldsDescription.ServidorSMTP, 100);
        private readonly TableAdapterField m_Porta = new TableAdapterField(FieldsName.Porta, FieldsDescription.Porta, DbType.Int32);
        private readonly TableAdapterField m_EmailDestino = new TableAdapterField(FieldsName.EmailDestino, FieldsDescription.EmailDestino, 200);
        private readonly TableAdapterField m_AtivarTLS = new TableAdapterField(FieldsName.AtivarTLS, FieldsDescription.AtivarTLS, DbType.Boolean);
        private readonly TableAdapterField m_EmailRemetente = new TableAdapterField(FieldsName.EmailRemetente, FieldsDescription.EmailRemetente, 200);
        private readonly TableAdapterField m_Senha = new TableAdapterField(FieldsName.Senha, FieldsDescription.Senha, 50);
        private readonly TableAdapterField m_CopiaPara = new TableAdapterField(FieldsName.CopiaPara, FieldsDescription.CopiaPara, 200);
        private readonly TableAdapterField m_AssuntoPersonalizado = new TableAdapterField(FieldsName.AssuntoPersonalizado, FieldsDescription.AssuntoPersonalizado, DbType.Boolean);
        private readonly TableAdapterField m_Assunto = new TableAdapterField(FieldsName.Assunto, FieldsDescription.Assunto, 1000);
        private readonly TableAdapterField m_MensagemPersonalizada = new TableAdapterField(FieldsName.MensagemPersonalizada, FieldsDescription.MensagemPersonalizada, DbType.Boolean);
        private readonly TableAdapterField m_Mensagem = new TableAdapterField(FieldsName.Mensagem, FieldsDescription.Mensagem, 4000);
        private readonly TableAdapterField m_ImpressaoAutomatica = new TableAdapterField(FieldsName.PermiteImpressaoAutomatica, FieldsDescription.PermiteImpressaoAutomatica, DbType.Boolean);
        private readonly TableAdapterField m_Impressora = new TableAdapterField(FieldsName.Impressora, FieldsDescription.Impressora, 200);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_CaminhoDoDiretorio = new TableAdapterField(FieldsName.CaminhoDoDiretorio, FieldsDescription.CaminhoDoDiretorio, 500);
        private readonly TableAdapterField m_ConfiguracoesHabilidadas = new TableAdapterField(FieldsName.ConfiguracoesHabilidadas, FieldsDescription.ConfiguracoesHabilidadas, DbType.Boolean);
        private readonly TableAdapterField m_Observacoes = new TableAdapterField(FieldsName.Observacoes, FieldsDescription.Observacoes, 500);
        /// <summary>
        /// Stored as raw binary; the LayoutCrystalReports getter turns a missing value into an
        /// empty array.
        /// </summary>
        private readonly TableAdapterField m_LayoutCrystalReports = new TableAdapterField(FieldsName.LayoutCrystalReports, FieldsDescription.LayoutCrystalReports, DbType.Binary);
        private readonly TableAdapterField m_LayoutCustomizado = new TableAdapterField(FieldsName.LayoutCustomizado, FieldsDescription.LayoutCustomizado, DbType.Boolean);
        private readonly TableAdapterField m_NomeDoArquivoImportado = new TableAdapterField(FieldsName.NomeDoArquivoImportado, FieldsDescription.NomeDoArquivoImportado, 500);
        /// <summary>
        /// Text checked with IsNullOrWhiteSpace and handed to ArchiveService.Save in Salvar; its
        /// blank or non-blank state decides whether the archive is saved or removed.
        /// </summary>
        private readonly TableAdapterField m_Logotipo = new TableAdapterField(FieldsName.Logotipo, FieldsDescription.Logotipo, 500);
        /// <summary>
        /// Id returned by ArchiveService.Save for the logo, and reset to 0 when the logo is
        /// cleared.
        /// </summary>
        private readonly TableAdapterField m_ImageArchiveId = new TableAdapterField(FieldsName.ImageArchiveId, FieldsDescription.ImageArchiveId, DbType.Int32);
        private readonly TableAdapterField m_LayoutPadrao = new TableAdapterField(FieldsName.LayoutPadrao, FieldsDescription.LayoutPadrao, DbType.Int32);
        private readonly TableAdapterField m_DiasAnterioresPeriodoAtual = new TableAdapterField(FieldsName.DiasAnterioresPeriodoAtual, FieldsDescription.DiasAnterioresPeriodoAtual, DbType.Int32);
        private readonly TableAdapterField m_ConcatenarObsObservacoesNoPdf = new TableAdapterField(FieldsName.ConcatenarObsObservacoesNoPdf, FieldsDescription.ConcatenarObsObservacoesNoPdf, DbType.Boolean);
        private readonly TableAdapterField m_ConcatenarObsAberturaNoPdf = new TableAdapterField(FieldsName.ConcatenarObsAberturaNoPdf, FieldsDescription.ConcatenarObsAberturaNoPdf, DbType.Boolean);
        private readonly TableAdapterField m_ConcatenarObsEncerramentoNoPdf = new TableAdapterField(FieldsName.ConcatenarObsEncerramentoNoPdf, FieldsDescription.ConcatenarObsEncerramentoNoPdf, DbType.Boolean);

        /// <summary>
        /// Both events share one handler, so inserts and updates go through the same validation,
        /// deduplication and logo handling.
        /// </summary>
        public NotaModelo22Config() : base(Definition.tableName, false)
        {
            OnBeforeAdd += Salvar;
            OnBeforeUpdate += Salvar;
        }

        /// <summary>
        /// The order matters: validation runs first, so a config that fails throws before any
        /// existing row is removed or any archive is touched.
        /// </summary>
        private void Salvar(object sender, TableAdapterEventArgs e)
        {
            ValidarConfiguracoes();

            // Loads every stored config of the same entity, which may include this row itself when
            // it is an update.
            var configuracoesExistentes = DBTaxOne.GetAll<NotaModelo22Config>(new KeyValuePair<string, object>(FieldsName.EntidadeId, EntidadeId));

            // ToList materializes the query before the removals start. Example: entity 5 has a
            // stored row with Id 3. Updating row 3 removes only other rows of entity 5, while
            // adding a new config whose Id is not 3 removes row 3, leaving at most this row for
            // the entity.
            configuracoesExistentes.Where(c => c.Id != Id).ToList().ForEach(c => c.Remove());

            // A logo made only of spaces counts as no logo and takes the removal branch.
            if (!string.IsNullOrWhiteSpace(Logotipo))
            {
                // The current ImageArchiveId is passed in, and whatever id Save returns replaces
                // it, so the row points at the archive Save reports.
                ImageArchiveId = Archives.ArchiveService.Save(Logotipo, ImageArchiveId, false, 0);
            }
            else
            {
                // The old archive is dropped and the id is reset to 0, so the row no longer refers
                // to an archive; an id of 0 is passed along when no logo was ever saved.
                Archives.ArchiveService.RemoveIfExists(ImageArchiveId);
                ImageArchiveId = 0;
            }
        }

        /// <summary>
        /// Copies every field value from the given config through CopyBy.
        /// </summary>
        public NotaModelo22Config(NotaModelo22Config notaModelo22Config)
        {
            CopyBy(notaModelo22Config);
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public bool AtivarTLS
        {
            get { return m_AtivarTLS.GetBool(); }
            set { m_AtivarTLS.Value = value; }
        }

        public bool PermiteEnvioDeEmail
        {
            get { return m_PermiteEnvioDeEmail.GetBool(); }
            set { m_PermiteEnvioDeEmail.Value = value; }
        }

        public bool ConfiguracoesHabilidadas
        {
            get { return m_ConfiguracoesHabilidadas.GetBool(); }
            set { m_ConfiguracoesHabilidadas.Value = value; }
        }

        public bool EmailParaContatoDoPN
        {
            get { return m_EmailParaContatoDoPN.GetBool(); }
            set { m_EmailParaContatoDoPN.Value = value; }
        }

        public string ServidorSMTP
        {
            get { return m_ServidorSMTP.GetString(); }
            set { m_ServidorSMTP.Value = value; }
        }

        /// <summary>
        /// A value of 0 means the port is not set, and it fails e-mail validation when sending is
        /// enabled.
        /// </summary>
        public int Porta
        {
            get { return m_Porta.GetInt32(); }
            set { m_Porta.Value = value; }
        }

        public string EmailDestino
        {
            get { return m_EmailDestino.GetString(); }
            set { m_EmailDestino.Value = value; }
        }

        public string EmailRemetente
        {
            get { return m_EmailRemetente.GetString(); }
            set { m_EmailRemetente.Value = value; }
        }

        public string Senha
        {
            get { return m_Senha.GetString(); }
            set { m_Senha.Value = value; }
        }

        /// <summary>
        /// Key of the one-config-per-entity rule in Salvar; 0 is rejected by ValidarConfiguracoes
        /// before any other check.
        /// </summary>
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public string CopiaPara
        {
            get { return m_CopiaPara.GetString(); }
            set { m_CopiaPara.Value = value; }
        }

        public bool AssuntoPersonalizado
        {
            get { return m_AssuntoPersonalizado.GetBool(); }
            set { m_AssuntoPersonalizado.Value = value; }
        }

        public string Assunto
        {
            get { return m_Assunto.GetString(); }
            set { m_Assunto.Value = value; }
        }

        public bool MensagemPersonalizada
        {
            get { return m_MensagemPersonalizada.GetBool(); }
            set { m_MensagemPersonalizada.Value = value; }
        }

        public string Mensagem
        {
            get { return m_Mensagem.GetString(); }
            set { m_Mensagem.Value = value; }
        }

        public bool ImpressaoAutomatica
        {
            get { return m_ImpressaoAutomatica.GetBool(); }
            set { m_ImpressaoAutomatica.Value = value; }
        }

        public string Impressora
        {
            get { return m_Impressora.GetString(); }
            set { m_Impressora.Value = value; }
        }

        public string CaminhoDoDiretorio
        {
            get { return m_CaminhoDoDiretorio.GetString(); }
            set { m_CaminhoDoDiretorio.Value = value; }
        }

        public string Observacoes
        {
            get { return m_Observacoes.GetString(); }
            set { m_Observacoes.Value = value; }
        }

        public string Logotipo
        {
            get { return m_Logotipo.GetString(); }
            set { m_Logotipo.Value = value; }
        }

        public int ImageArchiveId
        {
            get { return m_ImageArchiveId.GetInt32(); }
            set { m_ImageArchiveId.Value = value; }
        }

        /// <summary>
        /// Never returns null: a missing value, or one that is not a byte array, yields a
        /// zero-length array.
        /// </summary>
        public byte[] LayoutCrystalReports
        {
            get { return m_LayoutCrystalReports.Value as byte[] ?? new byte[0]; }
            set { m_LayoutCrystalReports.Value = value; }
        }

        public bool LayoutCustomizado
        {
            get { return m_LayoutCustomizado.GetBool(); }
            set { m_LayoutCustomizado.Value = value; }
        }

        public string NomeDoArquivoImportado
        {
            get { return m_NomeDoArquivoImportado.GetString(); }
            set { m_NomeDoArquivoImportado.Value = value; }
        }
        public int LayoutPadrao
        {
            get { return m_LayoutPadrao.GetInt16(); }
            set { m_LayoutPadrao.Value = value; }
        }
        public int DiasAnterioresPeriodoAtual
        {
            get { return m_DiasAnterioresPeriodoAtual.GetInt32(); }
            set { m_DiasAnterioresPeriodoAtual.Value = value; }
        }
        public bool ConcatenarObsObservacoesNoPdf
        {
            get { return m_ConcatenarObsObservacoesNoPdf.GetBoolean(); }
            set { m_ConcatenarObsObservacoesNoPdf.Value = value; }
        }
        public bool ConcatenarObsAberturaNoPdf
        {
            get { return m_ConcatenarObsAberturaNoPdf.GetBoolean(); }
            set { m_ConcatenarObsAberturaNoPdf.Value = value; }
        }
        public bool ConcatenarObsEncerramentoNoPdf
        {
            get { return m_ConcatenarObsEncerramentoNoPdf.GetBoolean(); }
            set { m_ConcatenarObsEncerramentoNoPdf.Value = value; }
        }

        /// <summary>
        /// Public, and also run by Salvar on every add and update; it either returns normally or
        /// throws a single Exception.
        /// </summary>
        public void ValidarConfiguracoes()
        {
            var listaDeErros = new Dictionary<string, string> { };
            // Checked before the other rules and thrown on its own, because MostrarErros needs a
            // valid entity to build its header.
            if (EntidadeId == 0)
            {
                throw new Exception("Selecione uma empresa!");
            }
            if (PermiteEnvioDeEmail)
            {
                // The dictionary is replaced by the one ValidaDadosDeEmail returns, so the printer
                // check must stay after this line, or its message would be discarded.
                listaDeErros = ValidaDadosDeEmail();
            }
            // A printer is required only when automatic printing is on; a name made only of spaces
            // passes this IsNullOrEmpty test.
            if (ImpressaoAutomatica && string.IsNullOrEmpty(Impressora))
            {
                listaDeErros.Add("impressora", "Selecione uma impressora!");
            }
            // Nothing is thrown when the list is empty, so the save goes ahead.
            if (listaDeErros.Count > 0)
            {
                MostrarErros(listaDeErros);
            }
        }

        /// <summary>
        /// Always throws; it turns the collected messages into one exception whose text starts with
        /// a header naming the entity.
        /// </summary>
        private void MostrarErros(Dictionary<string, string> listaDeErros)
        {
            var erros = string.Empty;

            // Each message goes on its own line, preceded by " \n", in the dictionary's
            // enumeration order.
            foreach (var item in listaDeErros)
            {
                erros += String.Format(" \n" + item.Value);
            }

            // The singular header is the default and is replaced by the plural one when more than
            // one error exists. Example: a missing port plus a missing password gives the
            // "seguintes erros" header and then two message lines.
            var erroEntidade = string.Format("Houve os seguinte erro nas configurações da entidade: {0}-{1}", EntidadeId, ObterEntidade().RazaoSocial);
            if (listaDeErros.Count() > 1)
            {
                erroEntidade = string.Format("Houve os seguintes erros nas configurações da entidade: {0}-{1} ", EntidadeId, ObterEntidade().RazaoSocial);
            }
            throw new Exception(erroEntidade + " \n" + erros);
        }
        /// <summary>
        /// Looks the entity up by ID; SingleOrDefault returns null when none matches and throws if
        /// more than one row matches.
        /// </summary>
        private Entidades.Entidade ObterEntidade()
        {
            return DBTaxOne.GetAll<Entidades.Entidade>(new KeyValuePair<string, object>(Entidades.Entidade.FieldsName.ID, EntidadeId)).SingleOrDefault();
        }
        /// <summary>
        /// Builds a fresh dictionary keyed by a fixed tag per rule, so each rule adds at most one
        /// entry, except the copy-address rule, which adds one per bad address.
        /// </summary>
        private Dictionary<string, string> ValidaDadosDeEmail()
        {
            var listaDeErros= new Dictionary<string, string> { };
            if (string.IsNullOrEmpty(ServidorSMTP))
            {
                // The tag is only a dictionary key; callers read only the values.
                listaDeErros.Add("servidorAMTP", "Informe o servidor de SMTP!");
            }
            if (Porta == 0)
            {
                listaDeErros.Add("porta", "Informe a porta");
            }
            if (string.IsNullOrEmpty(EmailRemetente))
            {
                listaDeErros.Add("emailRemetenteNaoInformado", "Informe o e-mail remetente!");
            }
            if (string.IsNullOrEmpty(Senha))
            {
                listaDeErros.Add("senha", "Informe a senha!");
            }
            // Runs even when the sender was already reported missing, so an empty sender yields
            // both "Informe o e-mail remetente!" and "O e-mail remetente é inválido!", because an
            // empty string fails the regex.
            if (!EmailValido(EmailRemetente))
            {
                listaDeErros.Add("emailRemetente", "O e-mail remetente é inválido!");
            }
            if (!string.IsNullOrEmpty(CopiaPara))
            {
                var emailsCopia = CopiaPara.Split(',');
                foreach (var email in emailsCopia)
                {
                    if (!EmailValido(email.RemoverTodosOsCaracteresEspacos()))
                    {
                        // The indexer is used instead of Add, so an invalid address repeated with
                        // the same spacing overwrites its entry rather than throwing on a
                        // duplicate key.
                        listaDeErros["emailRemetenteInvalido" + email] = "O e-mail cópia " + email + " é inválido!";
                    }
                }
            }
            // A subject is required only when a custom subject is enabled; the same rule holds for
            // the message below.
            if (string.IsNullOrEmpty(Assunto) && AssuntoPersonalizado)
            {
                listaDeErros.Add("assunto", "Defina o assunto!");
            }
            if (string.IsNullOrEmpty(Mensagem) && MensagemPersonalizada)
            {
                listaDeErros.Add("mensagem", "Defina uma mensagem!");
            }
            return listaDeErros;
        }

        /// <summary>
        /// A new Regex is built on every call. The local part is either quoted, or made of allowed
        /// characters with no two dots in a row, starting with a letter or digit and ending with
        /// one before the @.
        /// </summary>
        private bool EmailValido(string emailRemetente)
        {
            var regex = new System.Text.RegularExpressions.Regex(@"^(?(\"")(\"".+?\""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z])@))" +
                @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,6}))$");
            return regex.IsMatch(emailRemetente);
        }

        /// <summary>
        /// Only a row with a positive Id is removed; on a row that was never stored this does
        /// nothing and raises no error.
        /// </summary>
        public void Remover()
        {
            if (Id > 0)
            {
                Remove();
            }
        }

        /// <summary>
        /// Calls Update only for a stored row, which raises OnBeforeUpdate and runs Salvar, so
        /// validation, removal of the entity's other rows and logo handling all apply here too.
        /// </summary>
        public void Alterar()
        {
            if (Id > 0)
            {
                Update();
            }
        }
    }
}
