/*
 * Writes one fixed-layout text line for each entry in the period's item list, which comes from the
 * injected store. The eighteen field objects are created once and registered in a fixed order by
 * the constructor. Append then overwrites every field's Value for each entry and calls the base
 * AppendLine to write the line. The store's collection is read only when Append runs, so it must
 * be loaded before writing.
 */
using GaldeZa.DI.Convenio.Campos;
using GaldeZa.DI.Convenio.Convenio201_2017.Arquivo;
using GaldeZa.DI.Dimob.RegistosDimob;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Convenio.Convenio201_2017.Arquivo
{
    public class BlocoConvenio2012017 : RegistroConvenio, IRegistros
    {
        #region propiets

        /// <summary>
        /// Source of the rows. It is dereferenced only in Append, so its data may be filled after
        /// this record is constructed.
        /// </summary>
        private readonly IConvenio2012017Store _convenio2012017Store;

        /// <summary>
        /// The two CPF/CNPJ fields are the only ones built with fillRight and notRemoveSimbol. What
        /// those options do is defined in AlfaConvenio.
        /// </summary>
        private readonly AlfaConvenio _cnpjCpfUsuario = new AlfaConvenio("CNPJ", 14, fillRight: true
            , notRemoveSimbol: true);

        private readonly AlfaConvenio _uF = new AlfaConvenio("UF", 2);

        private readonly AlfaConvenio _nomeRazaoSocial = new AlfaConvenio("Nome_Razao_Social", 35);

        private readonly DataHoraConvenio _dataDaEmissaoComercial = new DataHoraConvenio("Data_Da_Emissao");

        private readonly AlfaConvenio _codigoDaFatura = new AlfaConvenio("Codigo_Da_Fatura", 20);

        private readonly NumericoConvenio _numeroDaOrdemDoItem = new NumericoConvenio("Numero_De_Ordem_Item", 3);

        private readonly AlfaConvenio _codigoDoItem = new AlfaConvenio("Codigo_DO_Item", 10);
        
        private readonly AlfaConvenio _descricaoDoItem = new AlfaConvenio("Descricao_Do_Item", 40);

        /// <summary>
        /// Valor_Do_Item, Valor_Da_Fatura_Comercial and Valor_Total_Da_Nota take identical numeric
        /// arguments (11, true, true, 2). A layout change to one monetary column therefore likely
        /// applies to all three.
        /// </summary>
        private readonly NumericoConvenio _valorDoItem = new NumericoConvenio("Valor_Do_Item", 11, true, true, 2);
        
        private readonly NumericoConvenio _origenDoItem = new NumericoConvenio("Origem_Do_Item",1);
        
        private readonly AlfaConvenio _cnpjCpfParticipante = new AlfaConvenio("CNPJ_Participante",14, fillRight: true
            , notRemoveSimbol: true);
        
        private readonly AlfaConvenio _nomeRazaoSocialParticipante  = new AlfaConvenio("Nome_Razao_Social_Participante",35);
        
        private readonly NumericoConvenio _valorDaFaturaComercial = new NumericoConvenio("Valor_Da_Fatura_Comercial",11, true, true, 2);

        private readonly DataHoraConvenio _dataDaEmissaoDaNota = new DataHoraConvenio("Data_Da_Emissao_Da_Nota");
        
        private readonly NumericoConvenio _modelo = new NumericoConvenio("Modelo",2);
        
        private readonly AlfaConvenio _serieDaNota = new AlfaConvenio("Serie_Da_Fiscal",3);
        
        private readonly NumericoConvenio _numeroDaNota = new NumericoConvenio("Numero_Da_Nota",10);

        private readonly NumericoConvenio _valorTotalDaNota = new NumericoConvenio("Valor_Total_Da_Nota", 11, true, true, 2);

        #endregion

        /// <summary>
        /// The base receives an empty string. Columns are registered immediately, so the record is
        /// complete before any Append call.
        /// </summary>
        public BlocoConvenio2012017(IConvenio2012017Store convenio2012017Store) : base("")
        {
            _convenio2012017Store = convenio2012017Store;
            AdicionarCampos();
        }

        /// <summary>
        /// Registration order sets the column order of the output line, so reordering these calls
        /// changes the file layout. Each field is added exactly once.
        /// </summary>
        private void AdicionarCampos()
        {
            AddField(_cnpjCpfUsuario);
            AddField(_uF);
            AddField(_nomeRazaoSocial);
            AddField(_dataDaEmissaoComercial);
            AddField(_codigoDaFatura);
            AddField(_numeroDaOrdemDoItem);
            AddField(_codigoDoItem);
            AddField(_descricaoDoItem);
            AddField(_valorDoItem);
            AddField(_origenDoItem);
            AddField(_cnpjCpfParticipante);
            AddField(_nomeRazaoSocialParticipante);
            AddField(_valorDaFaturaComercial);
            AddField(_dataDaEmissaoDaNota);
            AddField(_modelo);
            AddField(_serieDaNota);
            AddField(_numeroDaNota);
            AddField(_valorTotalDaNota);
        }

        /// <summary>
        /// The same field objects are reused for every row, so each field must be assigned on every
        /// pass. A field registered in AdicionarCampos but not assigned here would keep whatever
        /// Value it last held. An empty collection writes no lines.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {

            foreach (var convenio2012017 in _convenio2012017Store.Convenio2012017Pariodo.Convenio2012017S)
            {
                _cnpjCpfUsuario.Value = convenio2012017.CpfCnpjDestinatario;
                _uF.Value = convenio2012017.UF;
                _nomeRazaoSocial.Value = convenio2012017.NomeRazaoSocial;
                _dataDaEmissaoComercial.Value = convenio2012017.DataEmissaoDaFatura;
                _codigoDaFatura.Value = convenio2012017.NumFatura;
                _numeroDaOrdemDoItem.Value = convenio2012017.NumOrdemItem;
                _codigoDoItem.Value = convenio2012017.ItemCode;
                _descricaoDoItem.Value = convenio2012017.ItemName;
                _valorDoItem.Value = convenio2012017.ValorDoItem;
                _origenDoItem.Value = convenio2012017.OrigemDoItem;
                _cnpjCpfParticipante.Value = convenio2012017.CnpjSocialParticipante;
                _nomeRazaoSocialParticipante.Value = convenio2012017.RazaoSocialParticipante;
                _valorDaFaturaComercial.Value = convenio2012017.TotalDaFatura;
                _dataDaEmissaoDaNota.Value = convenio2012017.DataEmissaoDaNF;
                _modelo.Value = convenio2012017.ModeloNF;
                _serieDaNota.Value = convenio2012017.Serie;
                // Serial goes to the invoice-number column and Serie goes to the series column;
                // both come from the same entry.
                _numeroDaNota.Value = convenio2012017.Serial;
                _valorTotalDaNota.Value = convenio2012017.TotalDaNota;
               
                
                AppendLine(stringBuilder);
            }
        }
    }
}
