/*
 * Builds register F200 lines for an establishment and carries a list of child registers. The
 * constructor appends each IRegistroMovimentoFilho it receives to the base Registros collection,
 * then registers the twenty-one fields. Unlike F130 and F150, the work happens directly in
 * Append(stringBuilder, estabelecimento), without keeping the establishment in a field. That
 * method filters the store's F200Records by EntidadeId equal to the establishment's Codigo, fills
 * every field from each matching record and calls AppendLine once per record. The shared field
 * objects are fully overwritten on each pass, including the CPF_CNPJ_ADQU length.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF200 : Registro, IRegistroEstabelecimento
    {
        /// <summary>
        /// Supplies F200Records; it is read only inside Append(stringBuilder, estabelecimento).
        /// </summary>
        private readonly IContribStore _storeContrib;

        private readonly NumericoCodigoIdentificacao _indicadorOperacao = new NumericoCodigoIdentificacao("IND_OPER", 2, true);
        private readonly NumericoCodigoIdentificacao _unidadeImobiliaria = new NumericoCodigoIdentificacao("UNID_IMOB", 2, true);
        private readonly Alpha _identificacaoEmpreendimento = new Alpha("IDENT_EMP", 255, false, true, null);
        private readonly Alpha _descricaoUnidImobiliaria = new Alpha("DESC_UNID_IMOB", 90, false, false, null);
        private readonly Alpha _numeroContrato = new Alpha("NUM_CONT", 90, false, false, null);
        private readonly NumericoCodigoIdentificacao _cpfCnpjAdquirente = new NumericoCodigoIdentificacao("CPF_CNPJ_ADQU", 14, true);
        private readonly NumericoData _dataOperacao = new NumericoData("DT_OPER", true);
        private readonly Numerico _valorTotalVendido = new Numerico("VL_TOT_VEND", 19, true, false, 2);
        private readonly Numerico _valorRecebidoAcumulado = new Numerico("VL_REC_ACUM", 19, true, false, 2);
        private readonly Numerico _valorTotalRecebido = new Numerico("VL_TOT_REC", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _codigoSitTribPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly NumericoCodigoIdentificacao _codigoSitTribCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Numerico _percReceitaRecebida = new Numerico("PERC_REC_RECEB", 6, true, false, 2);
        private readonly Numerico _indNaturezaEmpreendimento = new Numerico("IND_NAT_EMP", 1, false, false, 0);
        private readonly Alpha _informacoesComplementares = new Alpha("INF_COMP", 100, false, false, null);

        /// <summary>
        /// registrosFilhos can hold child registers such as RegistroF129 and RegistroF139, both of
        /// which implement IRegistroMovimentoFilho. A null list throws NullReferenceException at
        /// ForEach.
        /// </summary>
        public RegistroF200(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("F200")
        {
            _storeContrib = storeContrib;

            // Children are added in list order, before the fields are registered.
            registrosFilhos.ForEach(c => Registros.Add(c));

            AddiFields();
        }


        /// <summary>
        /// Twenty-one AddField calls, one per declared field, in declaration order.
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

        /// <summary>
        /// estabelecimento is dereferenced inside the Where filter, so a null argument throws only
        /// once F200Records has at least one record. With no matching records nothing is written.
        /// Example: three records for the given Codigo produce three lines.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            foreach (var dados in _storeContrib.F200Records.Where(c => c.EntidadeId == estabelecimento.Codigo))
            {
                _indicadorOperacao.Value = dados.IndicadorOperacao;
                _unidadeImobiliaria.Value = dados.IndicadorUnidImobiliaria;
                _identificacaoEmpreendimento.Value = dados.IdentEmpreendimento;
                _descricaoUnidImobiliaria.Value = dados.DescUnidadeImobiliaria;
                _numeroContrato.Value = dados.NumeroContratoVenda;
                // Length is reassigned for each record to the character count of
                // CpfCnpjComprador.NoSimbols(), converted with To<short>. For example, a value
                // whose NoSimbols() form has 11 characters sets Length to 11, while Value on the
                // next line still receives the original CpfCnpjComprador. The new Length stays on
                // the shared field until the next record sets it again.
                _cpfCnpjAdquirente.Length = dados.CpfCnpjComprador.NoSimbols().Length.To<short>();
                _cpfCnpjAdquirente.Value = dados.CpfCnpjComprador;
                _dataOperacao.Value = dados.DataOperacaoVenda;
                _valorTotalVendido.Value = dados.ValorTotalVenda;
                _valorRecebidoAcumulado.Value = dados.ValorRecebidoAnterior;
                _valorTotalRecebido.Value = dados.ValorTotalRecebido;
                _codigoSitTribPis.Value = dados.CstPis;
                _valorBasePis.Value = dados.BaseCalculoPis;
                _aliquotaPis.Value = dados.AliquotaPis;
                _valorPis.Value = dados.ValorPis;
                _codigoSitTribCofins.Value = dados.CstCofins;
                _valorBaseCofins.Value = dados.BaseCalculoCofins;
                _aliquotaCofins.Value = dados.AliquotaCofins;
                _valorCofins.Value = dados.ValorCofins;
                _aliquotaCofins.Value = dados.AliquotaCofins;
                _valorCofins.Value = dados.ValorCofins;
                _percReceitaRecebida.Value = dados.PercentualReceitaTotalRecebida;
                _indNaturezaEmpreendimento.Value = dados.IndicadorNaturezaEmpreendimento;
                _informacoesComplementares.Value = dados.InformacoesComplementares;

                // Reached only after every one of the twenty-one fields has been assigned for this
                // record.
                AppendLine(stringBuilder);
            }
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
