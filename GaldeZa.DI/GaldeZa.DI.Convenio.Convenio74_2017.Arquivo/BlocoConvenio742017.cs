/*
 * Writes one fixed-width line for each stored Convenio742017 row. The constructor registers
 * fourteen field objects in column order. Append walks the list held by the injected store, loads
 * each row's values into those same fields and emits the line with AppendLine. Because the values
 * are overwritten on every pass, one set of field objects serves all rows.
 */
using GaldeZa.DI.Convenio.Campos;
using GaldeZa.DI.Dimob.RegistosDimob;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Convenio.Convenio74_2017.Arquivo
{
    internal class BlocoConvenio742017 : RegistroConvenio, IRegistros

    {
        /// <summary>
        /// Source of the rows; its Convenio742017Periodo must already have ListaConvenio742017
        /// loaded, which Convenio742017Store's constructor does.
        /// </summary>
        private readonly IConvenio742017Store _convenio742017Store;
        /// <summary>
        /// The widths in these declarations set the column sizes of the line: document numbers 14,
        /// name 35, authentication code 32, invoice total 12. Some stored columns are wider than
        /// these, such as CPF/CNPJ at 20.
        /// </summary>
        readonly AlfaConvenio _cnpjCpfEmitente             = new AlfaConvenio("CNPJ EMITENTE",                        14, true, true, 0, true, false);
        readonly AlfaConvenio _cnpjCpfDestinatario         = new AlfaConvenio("CNPJ DESTINATORIO",                    14, true, true, 0, true, false);
        readonly AlfaConvenio _IE                          = new AlfaConvenio("IE",                                   14, true, true, 0, false, false);
        readonly AlfaConvenio _razaoSocial                 = new AlfaConvenio("RAZÃO SOCIAL",                         35, true, true, 0, false, false);
        readonly AlfaConvenio _uf                          = new AlfaConvenio("UF",                                    2, true, true, 0, false, false);
        /// <summary>
        /// Uses DataHoraConvenio's default scale of 8, which matches the eight characters of
        /// ddMMyyyy.
        /// </summary>
        readonly DataHoraConvenio _dataDeEmissao           = new DataHoraConvenio("DATA EMISSÃO",                         true);
        readonly NumericoConvenio _modeloNf                = new NumericoConvenio("MODELO NF",                         2, true, true);
        readonly AlfaConvenio _serie                       = new AlfaConvenio("SÉRIE",                                3, true, true, 0, false, false);
        readonly NumericoConvenio _numeroNf                = new NumericoConvenio("NÚMERO NF",                         9, true, true);
        readonly AlfaConvenio _codigoDeAutenicacao         = new AlfaConvenio("CODIGO DE AUTENTICAÇÃO",               32, true, true, 0, false, false);
        readonly AlfaConvenio _codigoFaturaComercial       = new AlfaConvenio("CÓDIGO DA FATURA COMERCIAL",           20, true, true, 0, false, true);
        readonly AlfaConvenio _numeroTerminalTlefonicoPrincipal    = new AlfaConvenio("DO TERMINAL TELEFÔNICO PRINCIPAL", 12, true, true, 0, false, true);
        readonly AlfaConvenio _numeroTerminalTlefonico     = new AlfaConvenio("NÚMERO DO TERMINAL TELEFÔNICO",        12, true, true, 0, false, true);
        readonly NumericoConvenio _valorFatura             = new NumericoConvenio("VALOR TOTAL DA FATURA",            12, true, true, 2);
       
        public BlocoConvenio742017(IConvenio742017Store convenio742017Store) : base("")
        {
            _convenio742017Store = convenio742017Store;
            AddFilds();
        }
        
        /// <summary>
        /// The order of these calls is the order of the columns in each emitted line, so moving one
        /// shifts every later column.
        /// </summary>
        private void AddFilds()
        {
            this.AddField(_cnpjCpfEmitente);
            this.AddField(_cnpjCpfDestinatario);
            this.AddField(_IE);
            this.AddField(_razaoSocial);
            this.AddField(_uf);
            this.AddField(_dataDeEmissao);
            this.AddField(_modeloNf);
            this.AddField(_serie);
            this.AddField(_numeroNf);
            this.AddField(_codigoDeAutenicacao);
            this.AddField(_codigoFaturaComercial);
            this.AddField(_numeroTerminalTlefonicoPrincipal);
            this.AddField(_numeroTerminalTlefonico);
            this.AddField(_valorFatura);
        }

        /// <summary>
        /// Emits nothing when the list is empty. Each row's values are assigned to every field
        /// before AppendLine, so no value from the previous row is left in a field.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            // Reads through the store on each call, so the store's current period and list are
            // used.
            foreach (var convenio742017 in _convenio742017Store.Convenio742017Periodo.ListaConvenio742017)
            {
                _cnpjCpfEmitente.Value               = convenio742017.CpfCnpjEmitente;
                _cnpjCpfDestinatario.Value           = convenio742017.CpfCnpjDestinatario;
                _IE.Value                            = convenio742017.InscricaoEstadual;
                _razaoSocial.Value                   = convenio742017.RazaoSocial;
                _uf.Value                            = convenio742017.UF;
                _dataDeEmissao.Value                 = convenio742017.DataEmissao;
                _modeloNf.Value                      = convenio742017.ModeloNf;
                _serie.Value                         = convenio742017.SerieNf;
                // NumeroNf is a string on the row but goes into a numeric field here.
                _numeroNf.Value                      = convenio742017.NumeroNf;
                _codigoDeAutenicacao.Value           = convenio742017.CodAutomacaoDigital;
                _codigoFaturaComercial.Value         = convenio742017.NumeroFaturaComercial;
                _numeroTerminalTlefonicoPrincipal.Value      = convenio742017.TerminalTelefonicoPrincipal;
                _numeroTerminalTlefonico.Value       = convenio742017.TerminalTelefonico;
                _valorFatura.Value                   = convenio742017.ValorDaFatura;
                AppendLine(stringBuilder);
            }
        }
    }
}
