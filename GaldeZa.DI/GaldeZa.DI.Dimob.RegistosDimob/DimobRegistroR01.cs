/*
 * Writes the R01 line about the declarant. The constructor registers thirteen field objects in a
 * fixed order. Each Append refills them from the shared IDimobStore, partly from Entidade and
 * partly from DimobCadastroDaEmpresa, and then emits one line. Because values are copied on every
 * call, the line always reflects the store as it is when Append runs.
 */
using GaldeZa.DI.Dimob.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dimob.RegistosDimob
{
    public class DimobRegistroR01 : RegistroDimob, IRegistrosMovimentoDimob
    {
        private readonly IDimobStore _dimobStore;
        /// <summary>
        /// The widths 14, 4, 1, 10, 1, 8, 2, 60, 11, 120, 2, 4 and 30 add up to 267 characters of
        /// field content in this record.
        /// </summary>
        private readonly AlfaDimob _cnpjDeclarante = new AlfaDimob("CNPJ", 14, true);
        private readonly NumericoDimob _anoCalendario = new NumericoDimob("Ano_Calendario", 4, true);
        private readonly NumericoDimob _declaracaoRetificadora = new NumericoDimob("Declaracao_Retificadora", 1, true);
        private readonly NumericoDimob _numeroDoRecibo = new NumericoDimob("Numero_Do_Recibo", 10, true);
        private readonly NumericoDimob _situacaoEspecial = new NumericoDimob("Situacao_Especial", 1, true);
        /// <summary>
        /// Date field of width 8, built with the constructor order (name, flag, width) that differs
        /// from the other field types.
        /// </summary>
        private readonly DataHoraDimob _dataEventoSituacaoEspecial = new DataHoraDimob("Data", false, 8);
        private readonly NumericoDimob _codigoSituacaoEspecial = new NumericoDimob("Codigo_Situacao_Especial", 2, true);
        private readonly AlfaDimob _nomeEmpresarial = new AlfaDimob("Nome_Empresarial", 60, true);
        private readonly AlfaDimob _nomeCpfResponsavel = new AlfaDimob("Cpf_Do_Responsavel", 11, true);
        private readonly AlfaDimob _enderecoDoContribuinte = new AlfaDimob("Endereco_Do_Contibuinte", 120, true);
        private readonly AlfaDimob _uf = new AlfaDimob("UF", 2, true);
        private readonly NumericoDimob _codigoDoMunicipio = new NumericoDimob("Codigo_Do_Municipio", 4, true);
        private readonly AlfaDimob _reservado = new AlfaDimob("reservado", 30, true);


        public DimobRegistroR01(IDimobStore dimobStore)
            : base("R01")
        {
            _dimobStore = dimobStore;
            // The AddField order is the column order on the line, so a reorder here moves the data
            // in the output.
            AddField(_cnpjDeclarante);
            AddField(_anoCalendario);
            AddField(_declaracaoRetificadora);
            AddField(_numeroDoRecibo);
            AddField(_situacaoEspecial);
            AddField(_dataEventoSituacaoEspecial);
            AddField(_codigoSituacaoEspecial);
            AddField(_nomeEmpresarial);
            AddField(_nomeCpfResponsavel);
            AddField(_enderecoDoContribuinte);
            AddField(_uf);
            AddField(_codigoDoMunicipio);
            AddField(_reservado);
        }


        /// <summary>
        /// Every field except _reservado gets a value before AppendLine. _reservado keeps whatever
        /// value it was built with.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            // The CNPJ goes through RemoverCaracteresDoCpfCnpj before it fills the 14-character
            // field. The CPF used by DimobArquivo.CreateFile is not used here.
            _cnpjDeclarante.Value = _dimobStore.Entidade.CNPJ.RemoverCaracteresDoCpfCnpj();
            _anoCalendario.Value = _dimobStore.DimobCadastroDaEmpresa.AnoCalendario;
            _declaracaoRetificadora.Value = _dimobStore.DimobCadastroDaEmpresa.DeclaracaoRetificadora;
            _numeroDoRecibo.Value = _dimobStore.DimobCadastroDaEmpresa.NumeroDoRecibo;
            _situacaoEspecial.Value = _dimobStore.DimobCadastroDaEmpresa.SituacaoEspecial;
            _dataEventoSituacaoEspecial.Value = _dimobStore.DimobCadastroDaEmpresa.DataSituacaoEspecial;
            _codigoSituacaoEspecial.Value = _dimobStore.DimobCadastroDaEmpresa.CodigoDaSituacaoEspecial;
            _nomeEmpresarial.Value = _dimobStore.Entidade.RazaoSocial;
            // The responsible person's CPF comes from a store method rather than a property and is
            // cleaned the same way as the CNPJ.
            _nomeCpfResponsavel.Value = _dimobStore.ObterCpfDoResponsavel().RemoverCaracteresDoCpfCnpj();
            _enderecoDoContribuinte.Value = _dimobStore.DimobCadastroDaEmpresa.EnderecoDoContribuinte;
            _uf.Value = _dimobStore.Entidade.UF;
            _codigoDoMunicipio.Value = _dimobStore.Entidade.MunicipioCodigoReceita;

            // Called last, so the line is built from the values assigned above in this same call.
            AppendLine(stringBuilder);
        }
    }
}
