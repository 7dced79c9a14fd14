/*
 * Writes one R04 line for each entry in the store's DimobIntermediacaos list, and nothing when
 * that list is empty. The layout matches R03 except that a seller CPF/CNPJ and seller name follow
 * the buyer columns. The two money columns here are sale value and commission. The same field
 * objects are refilled for each entry before AppendLine renders them, after the REG value R04.
 */
using GaldeZa.DI.Dimob.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dimob.RegistosDimob
{
    public class DimobRegistroR04 : RegistroDimob, IRegistrosMovimentoDimob
    {
        /// <summary>
        /// Holds the IDimobStore that supplies both the intermediation entries and the declarant
        /// entity.
        /// </summary>
        private readonly IDimobStore cadastroDaEmpresa;
        /// <summary>
        /// The declared widths from here down add up to 318 characters per line, excluding the REG
        /// value.
        /// </summary>
        private readonly AlfaDimob _cnpjDeclarante = new AlfaDimob("CNPJ", 14, true, true);
        private readonly NumericoDimob _anoCalendario = new NumericoDimob("Ano_Calendario", 4, true, true);
        private readonly NumericoDimob _sequencialDaVenda = new NumericoDimob("Sequencial_Da_Venda", 5, true, true);
        private readonly AlfaDimob _cpfCnpjComprador = new AlfaDimob("CPF_CNPJ_Do_Comprador", 14, true, true);
        private readonly AlfaDimob _nomeEmpresarialComprador = new AlfaDimob("Nome_Empresarial_Do_Comprador", 60, true, true);
        /// <summary>
        /// These seller columns come right after the buyer columns and before the contract number.
        /// </summary>
        private readonly AlfaDimob _cpfCnpjDoVendedor = new AlfaDimob("CPF_CNPJ_Do_Vendedor", 14, true, true);
        private readonly AlfaDimob _nomeEmpresarialDoVendedor = new AlfaDimob("Nome_Empresarial_Do_Vendedor", 60, true, true);
        private readonly AlfaDimob _numeroDoContrato = new AlfaDimob("Numero_Do_Contrato", 6, true, true);
        private readonly DataHoraDimob _dataDoContrato = new DataHoraDimob("Data_Do_Contrato");
        /// <summary>
        /// Sale and commission values each keep two implied decimal places in 14 digits.
        /// </summary>
        private readonly NumericoDimob _valorDaVenda = new NumericoDimob("Valor_Da_Venda", 14, true, true, 2);
        private readonly NumericoDimob _valorDaComissao = new NumericoDimob("Valor_Da_Comissao", 14, true, true, 2);
        private readonly AlfaDimob _tipoDoImovel = new AlfaDimob("Tipo_Do_Imovel", 1, true, true);
        private readonly AlfaDimob _enderecoDoImovel = new AlfaDimob("Endereco_Do_Imovel", 60, true, true);
        private readonly NumericoDimob _cep = new NumericoDimob("CEP", 8, true, true);
        private readonly NumericoDimob _codigoDoMunicipio = new NumericoDimob("Codigo_Do_Municipio", 4, true, true);
        /// <summary>
        /// The reserved fields are never assigned and render as 20 and 10 spaces.
        /// </summary>
        private readonly AlfaDimob _reservado = new AlfaDimob("Reservado", 20, true, true);
        private readonly AlfaDimob _uf = new AlfaDimob("UF", 2, true, true);
        private readonly AlfaDimob _reservado2 = new AlfaDimob("Reservado", 10, true, true);
        public DimobRegistroR04(IDimobStore cadastroDaEmpresa) : base("R04")
        {
            this.cadastroDaEmpresa = cadastroDaEmpresa;
            // Column order on every R04 line is exactly the order of these calls.
            AddField(_cnpjDeclarante);
            AddField(_anoCalendario);
            AddField(_sequencialDaVenda);
            AddField(_cpfCnpjComprador);
            AddField(_nomeEmpresarialComprador);
            AddField(_cpfCnpjDoVendedor);
            AddField(_nomeEmpresarialDoVendedor);
            AddField(_numeroDoContrato);
            AddField(_dataDoContrato);
            AddField(_valorDaVenda);
            AddField(_valorDaComissao);
            AddField(_tipoDoImovel);
            AddField(_enderecoDoImovel);
            AddField(_cep);
            AddField(_codigoDoMunicipio);
            AddField(_reservado);
            AddField(_uf);
            AddField(_reservado2);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            foreach (var item in cadastroDaEmpresa.DimobIntermediacaos)
            {
                // The declarant CNPJ comes from the store's entity, not from the entry.
                _cnpjDeclarante.Value = cadastroDaEmpresa.Entidade.CNPJ.RemoverCaracteresDoCpfCnpj();
                _anoCalendario.Value = item.AnoCalendario;
                _sequencialDaVenda.Value = item.SequencialDaVenda;
                _cpfCnpjComprador.Value = item.CpfCnpjDoComprador.RemoverCaracteresDoCpfCnpj();
                _nomeEmpresarialComprador.Value = item.NomeEmpresarialDoComprador;
                // The seller document gets the same RemoverCaracteresDoCpfCnpj treatment as the
                // buyer's before it is cut to 14 characters.
                _cpfCnpjDoVendedor.Value = item.CpfCnpjDoVendedor.RemoverCaracteresDoCpfCnpj();
                _nomeEmpresarialDoVendedor.Value = item.NomeEmpresarialDoVendedor;
                _numeroDoContrato.Value = item.NumeroDoContrato;
                _dataDoContrato.Value = item.DataDoContrato;
                _valorDaVenda.Value = item.ValorDaVenda;
                _valorDaComissao.Value = item.ValorDaComissao;
                _tipoDoImovel.Value = item.TipoDoImovel;
                _enderecoDoImovel.Value = item.EnderecoDoImovel;
                _cep.Value = item.Cep;
                _codigoDoMunicipio.Value = item.CodigoDoMunicipio;
                _uf.Value = item.Uf;

                // Every non-reserved field has been reassigned in this pass, so no value leaks
                // over from the previous entry.
                AppendLine(stringBuilder);
            }
        }
    }

}
