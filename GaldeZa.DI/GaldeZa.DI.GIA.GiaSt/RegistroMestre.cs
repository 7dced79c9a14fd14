/*
 * Builds the A0 master line of a GIA-ST file and writes it once for each state listed in the
 * store's ICMS-ST apuração summary, followed by that state's child movement records. The
 * constructor fixes header values from the store, registers the fields in output order and
 * attaches the child records. Append then reuses the same field objects for every state. It
 * overwrites the values it computes from the store's movements, apuração rows and adjustments,
 * fills the declarant block through SetResponsavel, and writes a line. Any field it does not
 * reassign keeps the value from the previous state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.GIA.GiaST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaSt
{
    /// <summary>
    /// Master record with code "A0". The movement records passed to the constructor are attached as
    /// its children.
    /// </summary>
    public class RegistroMestre : RegistroGiaSt
    {
        /// <summary>
        /// The store is shared with the caller and read throughout, and Append replaces its
        /// Movimentos list when the GIA is of the no-movement type.
        /// </summary>
        private readonly IGiaStStore _giaStStore;
        /// <summary>
        /// Child records. Each one is handed the filtered movements of the current state when a
        /// state's line is written.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGias;

        /// <summary>
        /// Field objects are created once and reused for every line. Their declaration order has no
        /// effect on output, because only the AddField sequence sets the layout.
        /// </summary>
        private readonly AlphaGiaSp _gst = new AlphaGiaSp("GST", 3);
        private readonly AlphaGiaSp _versao = new AlphaGiaSp("versao", 2);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno", true, "MMyyyy");
        private readonly AlphaGiaSp _iscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 14);
        private readonly AlphaGiaSp _semMovimento = new AlphaGiaSp("Movimento", 1);
        private readonly AlphaGiaSp _substituicao = new AlphaGiaSp("Retificacao", 1);

        private readonly NumericoDataGiaSp _data1Vencimento = new NumericoDataGiaSp("1D", true, 8);
        private readonly NumericoGiaSp _valor1Vencimento = new NumericoGiaSp("1V", 15, true);

        private readonly NumericoDataGiaSp _data2Vencimento = new NumericoDataGiaSp("2D", true, 8);
        private readonly NumericoGiaSp _valor2Vencimento = new NumericoGiaSp("2V", 15, true);

        private readonly NumericoDataGiaSp _data3Vencimento = new NumericoDataGiaSp("3D", true, 8);
        private readonly NumericoGiaSp _valor3Vencimento = new NumericoGiaSp("3V", 15, true);

        private readonly NumericoDataGiaSp _data4Vencimento = new NumericoDataGiaSp("4D", true, 8);
        private readonly NumericoGiaSp _valor4Vencimento = new NumericoGiaSp("4V", 15, true);

        private readonly NumericoDataGiaSp _data5Vencimento = new NumericoDataGiaSp("5D", true, 8);
        private readonly NumericoGiaSp _valor5Vencimento = new NumericoGiaSp("5V", 15, true);

        private readonly NumericoDataGiaSp _data6Vencimento = new NumericoDataGiaSp("6D", true, 8);
        private readonly NumericoGiaSp _valor6Vencimento = new NumericoGiaSp("6V", 15, true);

        private readonly AlphaGiaSp _ufFavorecida = new AlphaGiaSp("IE", 2);
        private readonly NumericoGiaSp _valorProdutos = new NumericoGiaSp("ValorProdutos", 15, true);
        private readonly NumericoGiaSp _valorIpi = new NumericoGiaSp("ValorIpi", 15, true);
        private readonly NumericoGiaSp _despesasAcessorias = new NumericoGiaSp("DespesasAcessorias", 15, true);
        private readonly NumericoGiaSp _baseIcmsProprio = new NumericoGiaSp("BaseIcmsProprio", 15, true);
        private readonly NumericoGiaSp _valorIcmsProprio = new NumericoGiaSp("ValorIcmsProprio", 15, true);
        private readonly NumericoGiaSp _baseIcmsSt = new NumericoGiaSp("BaseIcmsSt", 15, true);
        private readonly NumericoGiaSp _icmsRetidoSt = new NumericoGiaSp("IcmsRetido", 15, true);
        private readonly NumericoGiaSp _icmsDevolucao = new NumericoGiaSp("IcmsDevolucao", 15, true);
        private readonly NumericoGiaSp _icmsRessarcimento = new NumericoGiaSp("IcmsRessarcimento", 15, true);
        private readonly NumericoGiaSp _creditoPeridoAnterior = new NumericoGiaSp("CreditoPeridoAnterior", 15, true);
        private readonly NumericoGiaSp _pagametoAntecipado = new NumericoGiaSp("PagametoAntecipado", 15, true);
        private readonly NumericoGiaSp _icmsStDevido = new NumericoGiaSp("IcmsStDevido", 15, true);
        private readonly NumericoGiaSp _icmsStRetidoRefinarias = new NumericoGiaSp("IcmsStRetidoRefinarias", 15, true);
        private readonly NumericoGiaSp _creditoPeridoSeguinte = new NumericoGiaSp("CreditoPeridoSeguinte", 15, true);
        private readonly NumericoGiaSp _totalIcmsStRecolher = new NumericoGiaSp("TotalIcmsStRecolher", 15, true);

        private readonly NumericoCodigoIdentificacaoGiaSp _cnpj = new NumericoCodigoIdentificacaoGiaSp("Cnpj", 14, true);
        private readonly AlphaGiaSp _nomeDeclarante = new AlphaGiaSp("Nome", 46);
        private readonly NumericoCodigoIdentificacaoGiaSp _cpf = new NumericoCodigoIdentificacaoGiaSp("Cpf", 11, true);
        private readonly AlphaGiaSp _cargoDeclarante = new AlphaGiaSp("Cargo", 30);
        private readonly NumericoCodigoIdentificacaoGiaSp _ddd = new NumericoCodigoIdentificacaoGiaSp("DDD", 4, true);
        private readonly NumericoCodigoIdentificacaoGiaSp _telefone = new NumericoCodigoIdentificacaoGiaSp("Telefone", 9, true);
        private readonly NumericoCodigoIdentificacaoGiaSp _faxDdd = new NumericoCodigoIdentificacaoGiaSp("FAXDDD", 4, true);
        private readonly NumericoCodigoIdentificacaoGiaSp _faxTelefone = new NumericoCodigoIdentificacaoGiaSp("FAXTelefone", 9, true);
        private readonly AlphaGiaSp _email = new AlphaGiaSp("Email", 80);
        private readonly AlphaGiaSp _cidade = new AlphaGiaSp("Cidade", 30);
        private readonly NumericoDataGiaSp _dataAtual = new NumericoDataGiaSp("DataAtual", true, 8);
        private readonly AlphaGiaSp _informacoes = new AlphaGiaSp("Informacoes", 185);
        private readonly AlphaGiaSp _distribuidorContustivel = new AlphaGiaSp("Combustivel", 1);
        private readonly AlphaGiaSp _efetuouTransferencia = new AlphaGiaSp("Transferencia", 1);
        private readonly AlphaGiaSp _codigoEntregaGia = new AlphaGiaSp("CodigoEntrega", 6);

        private readonly NumericoQuantidadeFilhoGiaST _qtdeTotalLinhasAnexoI = new NumericoQuantidadeFilhoGiaST("QtdeTotalLinhasAnexoI", "A1");
        private readonly NumericoQuantidadeFilhoGiaST _qtdeTotalLinhasAnexoII = new NumericoQuantidadeFilhoGiaST("QtdeTotalLinhasAnexoII", "A2");
        private readonly NumericoQuantidadeFilhoGiaST _qtdeTotalLinhasAnexoIII = new NumericoQuantidadeFilhoGiaST("QtdeTotalLinhasAnexoIII", "A3");

        private readonly NumericoGiaSp _repasseIcmsRetido = new NumericoGiaSp("Repasse", 15, true);

        private readonly AlphaGiaSp _movimentoAnexoIV = new AlphaGiaSp(" Movimento (Sim/Não)", 1);

        private readonly NumericoGiaSp _valor1FCPVencimento = new NumericoGiaSp("1V", 15, true);
        private readonly NumericoGiaSp _valor2FCPVencimento = new NumericoGiaSp("2V", 15, true);
        private readonly NumericoGiaSp _valor3FCPVencimento = new NumericoGiaSp("3V", 15, true);
        private readonly NumericoGiaSp _valor4FCPVencimento = new NumericoGiaSp("4V", 15, true);
        private readonly NumericoGiaSp _valor5FCPVencimento = new NumericoGiaSp("5V", 15, true);
        private readonly NumericoGiaSp _valor6FCPVencimento = new NumericoGiaSp("6V", 15, true);

        private readonly NumericoGiaSp _valorIcmsDevidoUfDestino = new NumericoGiaSp("Valor do ICMS Devido à UF de Destino", 15, true);
        private readonly NumericoGiaSp _devolucaoAnulacao = new NumericoGiaSp("Devoluções ou Anulações", 15, true);
        private readonly NumericoGiaSp _pagamentoAntecipado = new NumericoGiaSp("Pagamentos Antecipados", 15, true);
        private readonly NumericoGiaSp _totalIcmsDevidoUfDestino = new NumericoGiaSp("Total do ICMS Devido à UF de Destino", 15, true);
        private readonly NumericoGiaSp _totalIcmsFcp = new NumericoGiaSp("Total ICMS FCP", 15, true);

        /// <summary>
        /// SetCamposFixos reads the store, so the store must already be populated when the record
        /// is built. AddRecords receives a new list made by ToList, while Append keeps using the
        /// original list.
        /// </summary>
        public RegistroMestre(IGiaStStore giaStStore,
            List<IRegistroMovimentoGia> registroMovimentoGias) : base("A0")
        {
            _giaStStore = giaStStore;
            _registroMovimentoGias = registroMovimentoGias;

            SetCamposFixos();
            AddFields();
            AddRecords(_registroMovimentoGias.ToList<IRegistroGia>());
        }

        /// <summary>
        /// The order of these calls is the column order of the A0 line. Moving a call shifts every
        /// later column.
        /// </summary>
        private void AddFields()
        {
            AddField(_gst);
            AddField(_versao);
            AddField(_peridoReferencia);
            AddField(_iscricaoEstadual);
            AddField(_semMovimento);
            AddField(_substituicao);

            AddField(_data1Vencimento);
            AddField(_valor1Vencimento);

            AddField(_data2Vencimento);
            AddField(_valor2Vencimento);

            AddField(_data3Vencimento);
            AddField(_valor3Vencimento);

            AddField(_data4Vencimento);
            AddField(_valor4Vencimento);

            AddField(_data5Vencimento);
            AddField(_valor5Vencimento);

            AddField(_data6Vencimento);
            AddField(_valor6Vencimento);

            AddField(_ufFavorecida);
            AddField(_valorProdutos);
            AddField(_valorIpi);
            AddField(_despesasAcessorias);
            AddField(_baseIcmsProprio);
            AddField(_valorIcmsProprio);
            AddField(_baseIcmsSt);
            AddField(_icmsRetidoSt);
            AddField(_icmsDevolucao);
            AddField(_icmsRessarcimento);
            AddField(_creditoPeridoAnterior);
            AddField(_pagametoAntecipado);
            AddField(_icmsStDevido);
            AddField(_icmsStRetidoRefinarias);
            AddField(_creditoPeridoSeguinte);
            AddField(_totalIcmsStRecolher);

            AddField(_cnpj);
            AddField(_nomeDeclarante);
            AddField(_cpf);
            AddField(_cargoDeclarante);
            AddField(_ddd);
            AddField(_telefone);
            AddField(_faxDdd);
            AddField(_faxTelefone);
            AddField(_email);
            AddField(_cidade);
            AddField(_dataAtual);
            AddField(_informacoes);
            AddField(_distribuidorContustivel);
            AddField(_efetuouTransferencia);
            AddField(_codigoEntregaGia);

            AddField(_qtdeTotalLinhasAnexoI);
            AddField(_qtdeTotalLinhasAnexoII);
            AddField(_qtdeTotalLinhasAnexoIII);

            AddField(_repasseIcmsRetido);

            AddField(_movimentoAnexoIV);

            AddField(_valor1FCPVencimento);
            AddField(_valor2FCPVencimento);
            AddField(_valor3FCPVencimento);
            AddField(_valor4FCPVencimento);
            AddField(_valor5FCPVencimento);
            AddField(_valor6FCPVencimento);

            AddField(_valorIcmsDevidoUfDestino);
            AddField(_devolucaoAnulacao);
            AddField(_pagamentoAntecipado);
            AddField(_totalIcmsDevidoUfDestino);
            AddField(_totalIcmsFcp);
        }

        /// <summary>
        /// Runs once, in the constructor, so these values stay the same for every line written. The
        /// current-date field holds the day the record was constructed, not the day Append runs.
        /// </summary>
        private void SetCamposFixos()
        {
            _gst.Value = "GST";
            _versao.Value = "03";
            // Each of these boolean flags is written as "S" when true and "N" when false.
            _distribuidorContustivel.Value = _giaStStore.DistribuidoraCombustiveis ? "S" : "N";
            _efetuouTransferencia.Value = _giaStStore.RealizouTransferenciaOutraUf ? "S" : "N";
            _peridoReferencia.Value = _giaStStore.DataReferencia;
            // Only the Retificacao type produces "S". The normal and no-movement types both
            // produce "N".
            _substituicao.Value = _giaStStore.TipoGiaStId == TipoGiaStEnum.Retificacao ? "S" : "N";
            _dataAtual.Value = DateTime.Today;
            _informacoes.Value = string.Empty;
            _codigoEntregaGia.Value = string.Empty;
        }

        /// <summary>
        /// Writes the A0 lines. The no-movement branch writes one extra line first, and execution
        /// then continues into the per-state loop.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            if (_giaStStore.TipoGiaStId == TipoGiaStEnum.SemMovimento)
            {
                // Replaces the store's movements with an empty list. The loop below filters this
                // same list, so per-state movement sums read from the emptied list.
                _giaStStore.Movimentos = new List<Movimento>();
                _cnpj.Value = _giaStStore.Entidade.CNPJ.GetNullIfIsEmpty();
                _ufFavorecida.Value = _giaStStore.Entidade.UF;
                _iscricaoEstadual.Value = _giaStStore.Entidade.IE.NoSimbols();
                _movimentoAnexoIV.Value = "N";
                _semMovimento.Value = "S";

                SetResponsavel();
                // This line is written without the child-record callback, unlike the per-state
                // lines further down.
                AppendLine(stringBuilder);
            }

            var substitutosTributarios = _giaStStore.Entidade.SubstitutoTributarios;
            var apuracoesIcmsSt = _giaStStore.ResumoApuracaoIcmsSt;
            // The due date comes from the first detail row only and is shared by every state. It
            // is null when there are no detail rows.
            var dataVencimentoObrigacao = _giaStStore.ResumoApuracaoIcmsStDetalhe.FirstOrDefault()?.DataVencimentoObrigacao;

            foreach (var apuracao in apuracoesIcmsSt)
            {
                var UFEscrituracao = apuracao.UF;
                // SingleOrDefault throws if more than one substitute row matches the entity and
                // state. When none matches, a blank substitute is used instead.
                var substitutoTributario = substitutosTributarios.SingleOrDefault(v => v.Entidade == _giaStStore.Entidade.ID && v.UF == UFEscrituracao)
                                        ?? new EntidadeSubstitutoTributario();
                // In the entity's own state the entity's IE is used. In any other state the IE of
                // the substitute registered for that state is used.
                var inscricaoEstadual = _giaStStore.Entidade.UF == UFEscrituracao
                    ? _giaStStore.Entidade.IE.NoSimbols()
                    : substitutoTributario.IE.NoSimbols();

                // Skips the whole state, so no line and no child records are written for it.
                if (VerificaParametroInscricaoUFVazia(inscricaoEstadual))
                    continue;

                _iscricaoEstadual.Value = inscricaoEstadual;

                _cnpj.Value = _giaStStore.Entidade.CNPJ.GetNullIfIsEmpty();
                _ufFavorecida.Value = UFEscrituracao;

                // This state's movements are reused by every sum below and are also passed to the
                // child records.
                var movimentoUF = _giaStStore.Movimentos.FiltrarMovimentosRegistroMestre(UFEscrituracao);

                _valorProdutos.Value = movimentoUF.SomenteSaidas().Sum(x => x.ValorMercadoria);
                _valorIpi.Value = movimentoUF.SomenteSaidas().Sum(c => c.ValorIpi);
                _despesasAcessorias.Value = movimentoUF.SomenteSaidas().Sum(c => c.ValorOutrasDa);
                _baseIcmsProprio.Value = movimentoUF.SomenteSaidas().Sum(c => c.BaseIcms);
                _valorIcmsProprio.Value = movimentoUF.SomenteSaidas().Sum(c => c.ValorIcms);
                _baseIcmsSt.Value = movimentoUF.SomenteSaidas().Sum(c => c.BaseIcmsSt);
                // The retained ICMS-ST and the returns value below come from the apuração row, not
                // from the movements.
                _icmsRetidoSt.Value = apuracao.ValorDebitoMovFiscal;

                var valorIcmsDevolucao = apuracao.ValorDevolucoes;
                _icmsDevolucao.Value = valorIcmsDevolucao;

                // Ressarcimento counts only outgoing movements whose CFOP is in
                // AnexoII.CfopsRessarcimento and whose ST value is above zero.
                var movimentoRessarcimento = movimentoUF.SomenteSaidas().SomenteComCfops(AnexoII.CfopsRessarcimento).Where(c => c.ValorIcmsSt > 0).ToList();
                _icmsRessarcimento.Value = movimentoRessarcimento.Sum(c => c.ValorIcmsSt);

                _creditoPeridoAnterior.Value = 0M;

                _icmsStDevido.Value = apuracao.ValorImpostoRecolher;
                _icmsStRetidoRefinarias.Value = 0M;
                _creditoPeridoSeguinte.Value = 0M;

                // The refinery value is set to 0 just above, so the total equals the ICMS-ST due.
                // For example, 1200.00 due plus 0 gives 1200.00.
                var totalRecolher = (decimal)_icmsStDevido.Value + (decimal)_icmsStRetidoRefinarias.Value;
                _totalIcmsStRecolher.Value = totalRecolher;


                // Detects outgoing movements that carry destination-state ICMS or FCP. This drives
                // both the movement flag and the Anexo IV flag.
                var contemFcpPST = movimentoUF.SomenteSaidas().Where(c => c.ValorIcmsICUFD > 0 || c.ValorIcmsPobrezaFCUFD > 0).Any();

                // With a total of 0, returns of 0 and no FCP, the line is marked "S". A total of
                // 50.00, or any FCP-bearing outgoing movement, marks it "N".
                if ((totalRecolher + valorIcmsDevolucao) > 0 || contemFcpPST)
                {
                    _semMovimento.Value = "N";
                }
                else
                {
                    _semMovimento.Value = "S";
                }

                _repasseIcmsRetido.Value = 0M;

                // The first due date is filled only when the GIA is not of the no-movement type
                // and there is a positive amount to pay. In every other case it is left null.
                if (_giaStStore.TipoGiaStId == TipoGiaStEnum.SemMovimento)
                {
                    _data1Vencimento.Value = null;

                }
                else if (_totalIcmsStRecolher.Value.To<decimal>() > 0)
                {
                    _data1Vencimento.Value = dataVencimentoObrigacao;
                }
                else
                {
                    _data1Vencimento.Value = null;
                }

                // The whole amount is placed in the first installment, even when the date above is
                // null.
                _valor1Vencimento.Value = _totalIcmsStRecolher.Value;

                // Installments 2 to 6 are cleared on every iteration because the fields are reused
                // between states.
                _data2Vencimento.Value = null;
                _valor2Vencimento.Value = 0M;

                _data3Vencimento.Value = null;
                _valor3Vencimento.Value = 0M;

                _data4Vencimento.Value = null;
                _valor4Vencimento.Value = 0M;

                _data5Vencimento.Value = null;
                _valor5Vencimento.Value = 0M;

                _data6Vencimento.Value = null;
                _valor6Vencimento.Value = 0M;

                _movimentoAnexoIV.Value = contemFcpPST ? "S" : "N";

                // FCP installment values are always zero on this line.
                _valor1FCPVencimento.Value = 0M;
                _valor2FCPVencimento.Value = 0M;
                _valor3FCPVencimento.Value = 0M;
                _valor4FCPVencimento.Value = 0M;
                _valor5FCPVencimento.Value = 0M;
                _valor6FCPVencimento.Value = 0M;

                // Destination-state ICMS counts only model 55 documents with situation 00.
                // Devolutions count the matching incoming documents that have a positive amount.
                _valorIcmsDevidoUfDestino.Value = movimentoUF.SomenteModelos(new[] { "55" }).SomenteSituacoes(new[] { "00" }).SomenteSaidas().Sum(c => c.ValorIcmsICUFD);
                _devolucaoAnulacao.Value = movimentoUF.SomenteEntradas().SomenteModelos(new[] { "55" }).SomenteSituacoes(new[] { "00" }).Where(c => c.ValorIcmsICUFD > 0).Sum(c => c.ValorIcmsICUFD);
                // The same adjustment sum for the state goes into two fields: the ST-block advance
                // payment and the destination-state advance payment.
                _pagametoAntecipado.Value = _giaStStore.AjusteApuracaoMovimento.Where(c => c.UF == UFEscrituracao).ToList().Sum(c => c.Valor);
                _pagamentoAntecipado.Value = _giaStStore.AjusteApuracaoMovimento.Where(c => c.UF == UFEscrituracao).ToList().Sum(c => c.Valor);

                // The result is clamped at zero. For example, 500.00 − 100.00 − 450.00 = −50.00,
                // which is written as 0.
                var valorTotalDevidoUfOrigem = (decimal)_valorIcmsDevidoUfDestino.Value - (decimal)_devolucaoAnulacao.Value - (decimal)_pagamentoAntecipado.Value;
                _totalIcmsDevidoUfDestino.Value = valorTotalDevidoUfOrigem.IsNegative() ? 0M : valorTotalDevidoUfOrigem;

                // Incoming FCP from the same state is subtracted from outgoing FCP, and a negative
                // result becomes 0. For example, 300.00 − 120.00 = 180.00.
                var valorFcp = movimentoUF.SomenteEntradas().SomenteModelos(new[] { "55" }).SomenteSituacoes(new[] { "00" }).Where(c => c.Estado == UFEscrituracao && c.ValorIcmsPobrezaFCUFD > 0).Sum(c => c.ValorIcmsPobrezaFCUFD);
                var calculoSaidasFcp = movimentoUF.SomenteSaidas().Sum(c => c.ValorIcmsPobrezaFCUFD) - valorFcp;
                _totalIcmsFcp.Value = calculoSaidasFcp.IsNegative() ? 0M : calculoSaidasFcp;

                SetResponsavel();
                // The callback writes each child record using this state's movements. This ties
                // the child lines to the A0 line that precedes them.
                AppendLine(stringBuilder, sb => _registroMovimentoGias.ForEach(c => c.Append(sb, movimentoUF.ToList())));

            }
        }

        /// <summary>
        /// Returns true only when the store's option to omit A0 for states without IE is enabled
        /// and the IE is null or empty.
        /// </summary>
        private bool VerificaParametroInscricaoUFVazia(string inscricaoEstadual)
        {
            if (!_giaStStore.NaoGeraRegistroA0ParaUFSemIE) return false;

            return string.IsNullOrEmpty(inscricaoEstadual);
        }

        /// <summary>
        /// Each responsible person overwrites the same fields, so the last one in the list is the
        /// one written. An empty list leaves whatever values were set before.
        /// </summary>
        private void SetResponsavel()
        {
            foreach (var contabilista in _giaStStore.Responsavel)
            {
                _nomeDeclarante.Value = contabilista.Nome;
                _cpf.Value = contabilista.Cpf.GetNullIfIsEmpty();
                _cargoDeclarante.Value = contabilista.CargoNome;
                _ddd.Value = contabilista.FoneDDD;
                _telefone.Value = contabilista.Fone;
                // The fax fields are filled with the same DDD and phone number as the telephone
                // fields.
                _faxDdd.Value = contabilista.FoneDDD;
                _faxTelefone.Value = contabilista.Fone;
                _email.Value = contabilista.Email;
                _cidade.Value = contabilista.NomeMunicipio;
            }
        }
    }
}
