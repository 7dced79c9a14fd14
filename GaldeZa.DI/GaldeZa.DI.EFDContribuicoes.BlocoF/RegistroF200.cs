/*
 * Writes one F200 line for each real-estate sale row the contribution store returns for an
 * establishment. Child records given to the constructor are added to the inherited Registros
 * collection before the fields are registered, and Append itself writes only the F200 line. Unlike
 * F130 and F150, rows are not passed back to the store. The CPF_CNPJ_ADQU length is reset for each
 * row, so one field instance serves both document sizes.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using System.Collections.Generic;
using GaldeZa.Dominio.Extensoes;
using TaxOne.Tipos;
using ConvertExtentions = TaxOne.Tipos.ConvertExtentions;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF200 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;

        readonly NumericoCodigoIdentificacao _indicadorOperacao = new NumericoCodigoIdentificacao("IND_OPER", 2, isMandatory: true);
        readonly NumericoCodigoIdentificacao _unidadeImobiliaria = new NumericoCodigoIdentificacao("UNID_IMOB", 2, isMandatory: true);
        readonly Alpha _identificacaoEmpreendimento = new Alpha("IDENT_EMP", 255, isMandatory: true);
        readonly Alpha _descricaoUnidImobiliaria = new Alpha("DESC_UNID_IMOB", 90);
        readonly Alpha _numeroContrato = new Alpha("NUM_CONT", 90);
        readonly NumericoCodigoIdentificacao _cpfCnpjAdquirente = new NumericoCodigoIdentificacao("CPF_CNPJ_ADQU", 14, isMandatory: true);
        readonly NumericoData _dataOperacao = new NumericoData("DT_OPER", isMandatory: true);
        readonly Numerico _valorTotalVendido = new Numerico("VL_TOT_VEND", 19, 2, isMandatory: true);
        readonly Numerico _valorRecebidoAcumulado = new Numerico("VL_REC_ACUM", 19, 2, isMandatory: true);
        readonly Numerico _valorTotalRecebido = new Numerico("VL_TOT_REC", 19, 2, isMandatory: true);
        readonly NumericoCodigoIdentificacao _codigoSitTribPis = new NumericoCodigoIdentificacao("CST_PIS", 2, isMandatory: true);
        readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, 2);
        readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, 4);
        readonly Numerico _valorPis = new Numerico("VL_PIS", 19, 2);
        readonly NumericoCodigoIdentificacao _codigoSitTribCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, isMandatory: true);
        readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, 2);
        readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, 4);
        readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, 2);
        readonly Numerico _percReceitaRecebida = new Numerico("PERC_REC_RECEB", 6, 2, isMandatory: true);
        readonly Numerico _indNaturezaEmpreendimento = new Numerico("IND_NAT_EMP", 1);
        readonly Alpha _informacoesComplementares = new Alpha("INF_COMP", 100);

        /// <summary>
        /// The children are added to Registros in list order. A null list makes the ForEach call
        /// throw before any field is registered.
        /// </summary>
        public RegistroF200(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("F200")
        {
            _storeContrib = storeContrib;
            registrosFilhos.ForEach(c => Registros.Add(c));

            AddiFields();
        }

        /// <summary>
        /// The AddField order is the column order of each written F200 line.
        /// </summary>
        private void AddiFields()
        {
            AddField(_indicadorOperacao);
            AddField(_unidadeImobiliaria);
            AddField(_identificacaoEmpreendimento);
            AddField(_descricaoUnidImobiliaria);
            AddField(_numeroContrato);
            AddField(_cpfCnpjAdquirente);
            AddField(_dataOperacao);
            AddField(_valorTotalVendido);
            AddField(_valorRecebidoAcumulado);
            AddField(_valorTotalRecebido);
            AddField(_codigoSitTribPis);
            AddField(_valorBasePis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_codigoSitTribCofins);
            AddField(_valorBaseCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);
            AddField(_percReceitaRecebida);
            AddField(_indNaturezaEmpreendimento);
            AddField(_informacoesComplementares);
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            // An empty list writes no line.
            var listaRegistroF200 = _storeContrib.MovimentoRegistroF200(estabelecimento.Codigo);
            foreach (var pisCofinsF200 in listaRegistroF200)
            {
                _indicadorOperacao.Value = pisCofinsF200.IndicadorOperacao;
                _unidadeImobiliaria.Value = pisCofinsF200.IndicadorUnidImobiliaria;
                _identificacaoEmpreendimento.Value = pisCofinsF200.IdentEmpreendimento;
                _descricaoUnidImobiliaria.Value = pisCofinsF200.DescUnidadeImobiliaria;
                _numeroContrato.Value = pisCofinsF200.NumeroContratoVenda;
                // The length comes from the NoSimbols() form of the document, converted to short,
                // but Value receives the document as stored. A document with 11 digits after
                // stripping, for example, sets Length to 11.
                _cpfCnpjAdquirente.Length = ConvertExtentions.To<short>(pisCofinsF200.CpfCnpjComprador.NoSimbols().Length);
                _cpfCnpjAdquirente.Value = pisCofinsF200.CpfCnpjComprador;
                _dataOperacao.Value = pisCofinsF200.DataOperacaoVenda;
                _valorTotalVendido.Value = pisCofinsF200.ValorTotalVenda;
                _valorRecebidoAcumulado.Value = pisCofinsF200.ValorRecebidoAnterior;
                _valorTotalRecebido.Value = pisCofinsF200.ValorTotalRecebido;
                _codigoSitTribPis.Value = pisCofinsF200.CstPis;
                _valorBasePis.Value = pisCofinsF200.BaseCalculoPis;
                _aliquotaPis.Value = pisCofinsF200.AliquotaPis;
                _valorPis.Value = pisCofinsF200.ValorPis;
                _codigoSitTribCofins.Value = pisCofinsF200.CstCofins;
                _valorBaseCofins.Value = pisCofinsF200.BaseCalculoCofins;
                _aliquotaCofins.Value = pisCofinsF200.AliquotaCofins;
                _valorCofins.Value = pisCofinsF200.ValorCofins;
                _aliquotaCofins.Value = pisCofinsF200.AliquotaCofins;
                _valorCofins.Value = pisCofinsF200.ValorCofins;
                // PERC_REC_RECEB is set after the tax columns and is printed in its registered
                // position, regardless of where it is assigned.
                _percReceitaRecebida.Value = pisCofinsF200.PercentualReceitaTotalRecebida;
                _indNaturezaEmpreendimento.Value = pisCofinsF200.IndicadorNaturezaEmpreendimento;
                _informacoesComplementares.Value = pisCofinsF200.InformacoesComplementares;

                AppendLine(stringBuilder);
            }
        }
        /// <summary>
        /// This overload leaves the builder untouched; F200 lines come only from the establishment
        /// overload.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
