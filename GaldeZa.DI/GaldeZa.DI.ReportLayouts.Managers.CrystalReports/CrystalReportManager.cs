/*
 * Loads a Crystal Reports layout from a byte array, points its tables at the company database and
 * fills its parameters. It then renders one model 21/22 note to a printer, a preview window, a PDF
 * on disk, or a PDF attached to an e-mail. The constructor runs the load, connection and parameter
 * steps in that order, because the last two work on the ReportDocument created by the first.
 * Print, ExportPDF and the e-mail path close and dispose that document when they finish, so an
 * instance serves one such output. File names, subject fields, printer, folder and SMTP settings
 * all come from the note and its Configuracoes object.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using Obberel.DI;
using Obberel.DI.B1.BusinessPartners;
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Windows.Forms;
using GaldeZa.DI.Modelo21_22;
using GaldeZa.DI.Modelo22;
using TaxOne.Tipos;

namespace GaldeZa.DI.ReportLayouts.Managers.CrystalReports
{
    public class CrystalReportManager
    {
        /// <summary>
        /// Name and value pairs to push into the report; DefineParametros uses only the names that
        /// the loaded report actually defines.
        /// </summary>
        public List<ManagerReportParameter> _parameter { get; set; }
        /// <summary>
        /// Raw layout bytes; CarregarRelatorio writes them to a temporary file because
        /// ReportDocument.Load reads from a path.
        /// </summary>
        public byte[] _report { get; set; }
        public ReportDocument _document { get; set; }
        public String _password { get; set; }
        public String _dataBase { get; set; }
        public String _user { get; set; }
        public String _server { get; set; }
        /// <summary>
        /// Value of a contact's Active flag that marks it as active; only contacts carrying it
        /// become recipients.
        /// </summary>
        private const string _contatoAtivo = "Y";
        /// <summary>
        /// Used only to fetch business-partner contacts. It is null when the constructor's last
        /// argument is omitted, so EmailParaContatoDoPN must be off for such an instance.
        /// </summary>
        private readonly NotaModelo22Servicos _servicos;
        private readonly NotaFiscalModelo21_22 _notaFiscal;
        /// <summary>
        /// Maps recipient address to display name and is rebuilt on each EnviarEmail call; keying
        /// by address stops the same e-mail being added twice.
        /// </summary>
        private Dictionary<string, string> _contatos;

        public CrystalReportManager(byte[] report, List<ManagerReportParameter> listParam, String senha, String dataBase, String usuario, String server, NotaFiscalModelo21_22 notaFiscal, NotaModelo22Servicos notaModelo22Servicos = null)
        {
            this._report = report;
            this._parameter = listParam;
            this._password = senha;
            this._dataBase = dataBase;
            this._user = usuario;
            this._server = server;
            this._notaFiscal = notaFiscal;
            this._servicos = notaModelo22Servicos;
            // Order matters: DefineConexao and DefineParametros both dereference the
            // ReportDocument that CarregarRelatorio creates.
            this.CarregarRelatorio();
            this.DefineConexao();
            this.DefineParametros();
        }
        /// <summary>
        /// Applies log-on data in two layers. Each table first gets user, server, password and
        /// company database from the shared Connection, then SetDatabaseLogon applies the
        /// constructor's credentials to the whole document.
        /// </summary>
        private void DefineConexao()
        {
            TableLogOnInfo connectionInfo = new TableLogOnInfo();
            connectionInfo.ConnectionInfo.UserID = Connection.Instance.ConnectionParameter.DBUser;
            connectionInfo.ConnectionInfo.ServerName = Connection.Instance.ConnectionParameter.Server;
            connectionInfo.ConnectionInfo.Password = Connection.Instance.ConnectionParameter.DBPassword;
            connectionInfo.ConnectionInfo.DatabaseName = Connection.Instance.ConnectionParameter.CompanyDb;
            foreach (Table table in this._document.Database.Tables)
            {
                table.ApplyLogOnInfo(connectionInfo);
                table.LogOnInfo.ConnectionInfo.UserID = Connection.Instance.ConnectionParameter.DBUser;
                table.LogOnInfo.ConnectionInfo.ServerName = Connection.Instance.ConnectionParameter.Server;
                table.LogOnInfo.ConnectionInfo.Password = Connection.Instance.ConnectionParameter.Password;
                table.LogOnInfo.ConnectionInfo.DatabaseName = Connection.Instance.ConnectionParameter.CompanyDb;
                table.LogOnInfo.ConnectionInfo.AllowCustomConnection = false;
            }
            this._document.SetDatabaseLogon(_user, _password, _server, _dataBase);

            // Only a 64-bit process on HANA rewrites the connection string, and the document
            // log-on is then set again so the rewritten tables also get the credentials.
            if (Environment.Is64BitProcess)
            {
                if (Connection.Instance.IsHana)
                {
                    DefinirConexao64BitsHana();
                    this._document.SetDatabaseLogon(_user, _password, _server, _dataBase);
                }
            }
        }

        /// <summary>
        /// Replaces the "Connection String" log-on property of every table with one built from the
        /// proxy driver plus the constructor's server and database. For example, server
        /// hana01:30015 and database NOTAS give
        /// DRIVER={B1CRHPROXY};SERVERNODE=hana01:30015;DATABASE=NOTAS.
        /// </summary>
        private void DefinirConexao64BitsHana()
        {
            foreach (CrystalDecisions.CrystalReports.Engine.Table table in this._document.Database.Tables)
            {
                foreach (dynamic rule in table.LogOnInfo.ConnectionInfo.LogonProperties)
                {
                    if (rule.Name == "Connection String")
                    {
                        var serverBundle = "DRIVER={B1CRHPROXY}";
                        rule.Value = serverBundle + ";SERVERNODE=" + this._server + ";DATABASE=" + this._dataBase;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the bytes to a new temporary file and loads the report from that path.
        /// </summary>
        private void CarregarRelatorio()
        {
            //Carrega o Relatório
            this._document = new ReportDocument();
            String tempFilePath = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllBytes(tempFilePath, this._report);
            this._document.Load(tempFilePath);
        }
        /// <summary>
        /// Sets each parameter whose name the report defines and silently skips the rest, so extra
        /// entries in the list do no harm. The empty second argument to Find is the subreport name,
        /// which limits the lookup to the main report.
        /// </summary>
        public void DefineParametros()
        {
            foreach (ManagerReportParameter item in this._parameter)
            {
                if (this._document.ParameterFields.Find(item.Name, "") != null)
                    this._document.SetParameterValue(item.Name, item.Value);
            }
        }
        /// <summary>
        /// Builds a viewer that is never shown and hands it to Printer. Any failure is rethrown as
        /// a new Exception whose message carries the original message and text.
        /// </summary>
        public void Print()
        {
            try
            {
                CrystalReportViewer crv = new CrystalReportViewer();
                crv.Dock = System.Windows.Forms.DockStyle.Fill;
                Printer(crv);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format(String.Format("Erro ao visualizar arquivo {0}, {1}", ex.Message, ex)));
            }
        }
        /// <summary>
        /// With automatic printing on, sends one collated copy of all pages (start and end page 0)
        /// to the configured printer; otherwise the viewer's PrintReport lets the user choose. The
        /// document is closed and disposed afterwards, except when the missing-printer exception is
        /// thrown first.
        /// </summary>
        private void Printer(CrystalReportViewer reportViwer)
        {
            if (_notaFiscal.Configuracoes.ImpressaoAutomatica)
            {
                if (!string.IsNullOrEmpty(_notaFiscal.Configuracoes.Impressora))
                {
                    this._document.PrintOptions.PrinterName = _notaFiscal.Configuracoes.Impressora;
                    reportViwer.ReportSource = this._document;
                    this._document.PrintToPrinter(1, true, 0, 0);
                }
                else
                {
                    throw new Exception("Não existe uma impressora configurada para a entidade selecionada");
                }
            }
            else
            {
                reportViwer.ReportSource = this._document;
                reportViwer.PrintReport();
            }
            this._document.Close();
            this._document.Dispose();
        }

        private bool VerifyIfExistPrinter(string impressora)
        {
            foreach (var item in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                if (item.ToString() == impressora)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the report in a maximized, non-modal window. Unlike the other outputs it does not
        /// close or dispose the document, which the viewer keeps using while the form is open.
        /// </summary>
        public void Preview()
        {
            System.Windows.Forms.Form frm = new Form()
            {
                StartPosition = FormStartPosition.CenterScreen,
                WindowState = FormWindowState.Maximized,
                Width = 600,
                Height = 480,
            };
            CrystalReportViewer crv = new CrystalReportViewer();
            frm.Controls.Add(crv);
            crv.Dock = System.Windows.Forms.DockStyle.Fill;
            crv.ReportSource = this._document;
            frm.Show();
        }
        /// <summary>
        /// Exports to the configured folder as GetFileName() plus .pdf. It creates the folder if
        /// needed and deletes an existing file of that name first, so a re-export replaces the old
        /// PDF. The exception GetDirectoryPath throws for a missing folder is wrapped like any
        /// other failure.
        /// </summary>
        public void ExportPDF()
        {
            try
            {
                if (!System.IO.Directory.Exists(GetDirectoryPath()))
                    System.IO.Directory.CreateDirectory(GetDirectoryPath());
                String filePath = System.IO.Path.Combine(GetDirectoryPath(), GetFileName() + ".pdf");
                if (System.IO.File.Exists(filePath))
                    System.IO.File.Delete(filePath);

                this._document.ExportToDisk(ExportFormatType.PortableDocFormat, filePath);
                this._document.Close();
                this._document.Dispose();
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format(String.Format("Arquivo PDF nao foi gerado!, {0}, {1}", ex.Message, ex)));
            }
        }

        /// <summary>
        /// Builds the base name shared by the PDF file, the attachment and the default subject.
        /// With BusinessPlaceId 3, Serial 1520 and SeriesStr "1" it gives Nota_Nr3_1520_1; without
        /// a business place it gives Nota_Nr1520_1.
        /// </summary>
        private string GetFileName()
        {
            if (Multifilial())
                return String.Format(String.Format("Nota_Nr{0}", this._notaFiscal.Prestador.BusinessPlaceId)
                  + String.Format("_{0}", this._notaFiscal.Serial)
                  + "_" + this._notaFiscal.SeriesStr);
            else
                return String.Format(String.Format("Nota_Nr{0}", this._notaFiscal.Serial)
                                     + "_" + this._notaFiscal.SeriesStr);
        }

        /// <summary>
        /// True when the provider's BusinessPlaceId is greater than decimal zero converted to int,
        /// which switches GetFileName to the form that includes it.
        /// </summary>
        private bool Multifilial()
        {
            return this._notaFiscal.Prestador.BusinessPlaceId > decimal.Zero.To<int>();
        }

        /// <summary>
        /// Returns the configured output folder and throws when it is null or empty, so no export
        /// starts without one.
        /// </summary>
        private string GetDirectoryPath()
        {

            if (string.IsNullOrEmpty(this._notaFiscal.Configuracoes.CaminhoDoDiretorio))
                throw new Exception("Não existe um diretorio configurado para esta entidade!Escolha um diretório em Notas Fiscais modelos 21/22 - Configurações");

            return _notaFiscal.Configuracoes.CaminhoDoDiretorio;
        }

        /// <summary>
        /// Starts each send with an empty recipient map, adds the partner's contacts only when the
        /// configuration asks for it, then sends.
        /// </summary>
        public void EnviarEmail()
        {
            _contatos = new Dictionary<string, string>();

            if (_notaFiscal.Configuracoes.EmailParaContatoDoPN)
            {
                AdicionarComoCopiaParaContatos();
            }
            Enviar();

        }

        /// <summary>
        /// Fetches contacts for the note's card code and provider. It keeps those that are marked
        /// active, have a non-empty address, and are not already in the map; EmailPara later adds
        /// them to the To list.
        /// </summary>
        private void AdicionarComoCopiaParaContatos()
        {
            var contatos = _servicos.ObterListaDeContatosDePN(_notaFiscal.CardCode, _notaFiscal.Prestador.ID);

            foreach (var contato in contatos)
            {
                if (contato.Active == _contatoAtivo && !string.IsNullOrEmpty(contato.E_MailL) && !_contatos.ContainsKey(contato.E_MailL))
                    _contatos.Add(contato.E_MailL, contato.Name);
            }
        }

        /// <summary>
        /// Requires a recipient e-mail on the note's Tomador, which becomes the first To address
        /// beside the configured sender. The contacts and an optional CopiaPara CC are then added,
        /// the PDF is attached, and the message goes out through the configured SMTP host, port and
        /// TLS setting.
        /// </summary>
        private void Enviar()
        {
            if (string.IsNullOrEmpty(this._notaFiscal.Tomador.Email))
            {
                throw new Exception("E-mail do tomador " + this._notaFiscal.Tomador.RazaoSocial + " não informado!");
            }
            using (MailMessage email = new MailMessage(_notaFiscal.Configuracoes.EmailRemetente, _notaFiscal.Tomador.Email))
            {
                try
                {
                    // Line breaks from a custom subject template become spaces, because a mail
                    // subject header must be a single line.
                    email.Subject = ObterAssunto().Replace('\r', ' ').Replace('\n', ' '); ;
                    email.Body = _notaFiscal.Configuracoes.Mensagem;
                    // GerarPdf closes and disposes the report after exporting, so this is the last
                    // use of the document.
                    email.Attachments.Add(GerarPdf());
                    email.IsBodyHtml = true;
                    EmailPara(email);
                    if (!string.IsNullOrEmpty(_notaFiscal.Configuracoes.CopiaPara))
                        email.CC.Add(_notaFiscal.Configuracoes.CopiaPara);

                    SmtpClient smtpClient = new SmtpClient();
                    smtpClient.Host = _notaFiscal.Configuracoes.ServidorSMTP;
                    // Authenticates to SMTP as the sender address with the configured password
                    // rather than with the Windows account.
                    System.Net.NetworkCredential mailAuthentication = new System.Net.NetworkCredential();
                    mailAuthentication.UserName = _notaFiscal.Configuracoes.EmailRemetente;
                    mailAuthentication.Password = _notaFiscal.Configuracoes.Senha;
                    smtpClient.UseDefaultCredentials = false;
                    smtpClient.Credentials = mailAuthentication;
                    smtpClient.Port = _notaFiscal.Configuracoes.Porta;
                    smtpClient.EnableSsl = _notaFiscal.Configuracoes.AtivarTLS;
                    smtpClient.Send(email);
                }
                catch (Exception ex)
                {
                    throw new Exception(String.Format("Erro ao enviar email para: " + this._notaFiscal.Configuracoes.EmailDestino + ", verifique o email rementente!," + ex.Message, ex));
                }
            }
        }
        private void EmailPara(MailMessage email)
        {
            foreach (KeyValuePair<string, string> contato in _contatos)
            {
                email.To.Add(new MailAddress(contato.Key, contato.Value));
            }
        }

        /// <summary>
        /// Exports the PDF to a stream that the attachment takes, named like the exported file,
        /// then closes and disposes the document.
        /// </summary>
        private Attachment GerarPdf()
        {
            Attachment attachment = new Attachment(this._document.ExportToStream(ExportFormatType.PortableDocFormat), GetFileName() + ".pdf");
            this._document.Close();
            this._document.Dispose();
            return attachment;
        }

        /// <summary>
        /// When AssuntoPersonalizado is set, hands the configured Assunto and the
        /// CamposCustomizados map to StringTamplate and uses its result; otherwise it uses the same
        /// base name as the PDF.
        /// </summary>
        private string ObterAssunto()
        {
            if (_notaFiscal.Configuracoes.AssuntoPersonalizado)
            {
                var mensagem = new StringTamplate(CamposCustomizados(), _notaFiscal.Configuracoes.Assunto);

                return mensagem.ObterAssunto();
            }
            else
            {
                return GetFileName();
            }
        }
        /// <summary>
        /// Maps template field names to note values: the Emi keys come from the Prestador and the
        /// Des keys from the Tomador. EmiTelefone joins area code and number, so 11 and 5555-1234
        /// give (11)5555-1234, and DataVencimento formats DocDate as dd/MM/yyyy.
        /// </summary>
        public Dictionary<string, string> CamposCustomizados()
        {
            var listaDeCamposCustomizados = new Dictionary<string, string>
            {
                { "EmiCnpjCpf", _notaFiscal.Prestador.CNPJ },
                { "EmiIEstadual", _notaFiscal.Prestador.IE },
                { "EmiRazaoSocial", _notaFiscal.Prestador.RazaoSocial},
                { "EmiTelefone", "(" + _notaFiscal.Prestador.FoneDDD + ")" + _notaFiscal.Prestador.Fone},
                { "DesCnpjCpf", _notaFiscal.Tomador.Cnpj},
                { "DesIEstadual", _notaFiscal.Tomador.InscricaoEntadual},
                { "DesRazaoSocial", _notaFiscal.Tomador.RazaoSocial},
                { "DesTelefone", _notaFiscal.Tomador.Telefone},
                { "NumeroNfse", _notaFiscal.Serial.ToString()},
                { "DataVencimento", _notaFiscal.DocDate.ToString("dd/MM/yyyy")},
            };

            return listaDeCamposCustomizados;
        }
    }
}
