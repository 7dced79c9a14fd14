/*
 * Builds and accumulates PIS/COFINS assessment bases for ContribStore, then runs the assessment.
 * Grouped movements, either cash receipts or existing MovimentoContrib items, are first collapsed
 * into one MovimentoContrib each. ConsiderarBaseApuracao or ConsiderarBaseApuracaoEntradas then
 * file each movement into keyed dictionaries: the first movement with a key creates an
 * ApuracaoPisCofinsContrib, and later ones add their amounts to it. ApurarImposto runs only while
 * the setting is still unassessed. It hands the PIS, COFINS and input dictionaries to
 * ApuracaoImpostoPisCofins, persists the M records and bases, makes sure M200/M600 exist, derives
 * the 1050 records and finally marks the setting as assessed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class ContribStore : IContribStore
    {
        #region ObterMovimentoCaixa
        /// <summary>
        /// Collapses one group of MovimentoReceitaCaixa into a single outgoing movement. Amounts
        /// are summed: SumAppliedLine becomes ValorContabil, and the PIS/COFINS bases and values
        /// are summed too. Rates, CSTs and AcctCode come from the first element only. Goods, IPI,
        /// discount and per-unit rate fields are zero, IndOper is fixed at "1", and CFOP, Model and
        /// Entidade are not set. Example: items with BasePis 100 and 50 give BasePIS 150, with
        /// AliqPIS taken from the first item.
        /// </summary>
        public MovimentoContrib ObterMovimentoDeMovimentoCaixa(IGrouping<object, MovimentoReceitaCaixa> movimentosCaixa)
        {
            // First() is safe here because groups produced by GroupBy always hold at least one
            // element.
            MovimentoContrib movimento = new MovimentoContrib
            {
                ValorMercadoria = decimal.Zero,
                ValorIPI = decimal.Zero,
                ValorICMSSTDestacado = decimal.Zero,
                ValorIPIDestacado = decimal.Zero,
                ValorContabil = movimentosCaixa.Sum(c => c.SumAppliedLine),
                ValorDesconto = decimal.Zero,
                BasePIS = movimentosCaixa.Sum(c => c.BasePis),
                ValorPIS = movimentosCaixa.Sum(c => c.ValorPis),
                AliqPisValor = decimal.Zero,
                AliqPIS = movimentosCaixa.First().AliqPis,
                CstPis = movimentosCaixa.First().CstPis,
                BaseCOFINS = movimentosCaixa.Sum(c => c.BaseCofins),
                AliqCOFINS = movimentosCaixa.First().AliqCofins,
                ValorCOFINS = movimentosCaixa.Sum(c => c.ValorCofins),
                AliqCofinsValor = decimal.Zero,
                CstCOFINS = movimentosCaixa.First().CstCofins,
                IndOper = "1",
                AccountCode = movimentosCaixa.First().AcctCode
            };

            return movimento;
        }
        #endregion

        /// <summary>
        /// Merges a group of MovimentoContrib into one. Every monetary field is summed, while
        /// rates, CSTs, IndOper, account, CFOP, Utilizacao, Entidade and Model are copied from the
        /// first element. Any of these that differ inside the group are silently reduced to the
        /// first value, so the caller's group key decides which attributes must agree.
        /// </summary>
        public MovimentoContrib ObterMovimentoDeAgrupamento(IGrouping<object, MovimentoContrib> movimentosAgrupados)
        {
            MovimentoContrib movimento = new MovimentoContrib
            {
                ValorMercadoria = movimentosAgrupados.Sum(c => c.ValorMercadoria),
                ValorIPI = movimentosAgrupados.Sum(c => c.ValorIPI),
                ValorICMSSTDestacado = movimentosAgrupados.Sum(c => c.ValorICMSSTDestacado),
                ValorIPIDestacado = movimentosAgrupados.Sum(c => c.ValorIPIDestacado),
                ValorContabil = movimentosAgrupados.Sum(c => c.ValorContabil),
                ValorDesconto = movimentosAgrupados.Sum(c => c.ValorDesconto),
                BasePIS = movimentosAgrupados.Sum(c => c.BasePIS),
                ValorPIS = movimentosAgrupados.Sum(c => c.ValorPIS),
                AliqPisValor = movimentosAgrupados.First().AliqPisValor,
                AliqPIS = movimentosAgrupados.First().AliqPIS,
                CstPis = movimentosAgrupados.First().CstPis,
                BaseCOFINS = movimentosAgrupados.Sum(c => c.BaseCOFINS),
                AliqCOFINS = movimentosAgrupados.First().AliqCOFINS,
                ValorCOFINS = movimentosAgrupados.Sum(c => c.ValorCOFINS),
                AliqCofinsValor = movimentosAgrupados.First().AliqCofinsValor,
                CstCOFINS = movimentosAgrupados.First().CstCOFINS,
                IndOper = movimentosAgrupados.First().IndOper,
                AccountCode = movimentosAgrupados.First().AccountCode,
                CFOP = movimentosAgrupados.First().CFOP,
                Utilizacao = movimentosAgrupados.First().Utilizacao,
                Entidade = movimentosAgrupados.First().Entidade,
                Model = movimentosAgrupados.First().Model
            };

            return movimento;
        }

        /// <summary>
        /// Adds an input movement to the input assessment bases. When per-entity detail is enabled,
        /// the movement is accumulated twice: once into BaseApuracaoEntradasPorEntidade under a key
        /// that includes movimento.Entidade, and once into BaseApuracaoEntradas under a key without
        /// it. The general dictionary therefore merges all entities, while the per-entity one keeps
        /// them apart.
        /// </summary>
        public void ConsiderarBaseApuracaoEntradas(MovimentoContrib movimento, string registro)
        {
            if (Entidade.HabilitarDetalhamentoPorEntidade)
            {
                // For F120 the BaseCalculoCreditoId is appended straight after Utilizacao with no
                // dash, so e.g. Utilizacao 2 and id 15 end the key in "-215".
                string codigoDocumento = $"{registro}-{movimento.Entidade}-{movimento.CstPis}-{movimento.AliqPIS}-{movimento.CstCOFINS}-{movimento.CFOP}-{movimento.AliqCOFINS}-{movimento.AccountCode}-{movimento.Model}-{movimento.Utilizacao}{(registro.Equals(ConstsPisCofins.REGISTRO_F120) ? movimento.BaseCalculoCreditoId.ToString() : string.Empty)}";

                // On a miss, a new record is built from this movement's descriptive fields. On a
                // hit, those fields are left as first set, and only the amounts below change.
                if (!BaseApuracaoEntradasPorEntidade.TryGetValue(codigoDocumento, out var apuracao))
                {
                    apuracao = DBTaxOne.CreateObject<ApuracaoPisCofinsContrib>();
                    // The dictionary lookup always uses the full key; only the stored
                    // ChaveBaseApuracao goes through MaxLength(254).
                    apuracao.ChaveBaseApuracao = codigoDocumento.MaxLength(254);
                    // When the movement has a positive per-unit rate and
                    // ConsiderarAliqPisCofinsEmValor is on, the percentage rates are stored as
                    // zero and the per-unit rates are kept. Otherwise it is the reverse: per-unit
                    // rates are zero and the percentages are kept.
                    apuracao.AliqPIS = movimento.AliqPisValor > decimal.Zero && _entidade.ConsiderarAliqPisCofinsEmValor ? decimal.Zero : movimento.AliqPIS;
                    apuracao.AliqCOFINS = movimento.AliqCofinsValor > decimal.Zero && _entidade.ConsiderarAliqPisCofinsEmValor ? decimal.Zero : movimento.AliqCOFINS;
                    apuracao.AliqCofinsValor = movimento.AliqCofinsValor > decimal.Zero &&_entidade.ConsiderarAliqPisCofinsEmValor ? movimento.AliqCofinsValor : decimal.Zero;
                    apuracao.AliqPisValor = movimento.AliqPisValor > decimal.Zero && _entidade.ConsiderarAliqPisCofinsEmValor ? movimento.AliqPisValor : decimal.Zero;
                    apuracao.CSTPIS = movimento.CstPis;
                    apuracao.CSTCOFINS = movimento.CstCOFINS;
                    apuracao.IndOper = movimento.IndOper;
                    apuracao.ContaContabil = movimento.AccountCode;
                    apuracao.Observacoes = movimento.ObservacaoComplementar;
                    apuracao.Cfop = movimento.CFOP;
                    apuracao.Utilizacao = movimento.Utilizacao;
                    apuracao.EntidadeId = PisCofinsSetting.EntidadeId;
                    apuracao.PisCofinsSettingId = this.PisCofinsSetting.Id;
                    apuracao.TipoCreditoId = movimento.TipoCreditoId;
                    apuracao.BaseCalculoCreditoId = movimento.BaseCalculoCreditoId;
                    apuracao.Registro = registro;
                    apuracao.TipoApuracao = (int)TiposApuracaoContrib.Entrada;
                    apuracao.Modelo = movimento.Model;
                    // Only F120 records carry a BensGrupoId, reusing BaseCalculoCreditoId; all
                    // other registers get 0.
                    apuracao.BensGrupoId = registro.Equals(ConstsPisCofins.REGISTRO_F120) ? movimento.BaseCalculoCreditoId : 0;
                    // apuracao still refers to the stored object after TryAdd, so the additions
                    // below update the dictionary entry.
                    BaseApuracaoEntradasPorEntidade.TryAdd(codigoDocumento, apuracao);
                }

                // Accumulation runs for both new and existing entries, so the first movement's
                // amounts are counted exactly once.
                apuracao.ValorMercadoria += movimento.ValorMercadoria;
                apuracao.ValorMercadoriaCustoEstoque += movimento.ValorMercadoriaCustoEstoque();
                apuracao.ValorContabil += movimento.ValorContabil;
                apuracao.ValorDesconto += movimento.DescontoTotalLinha();
                apuracao.ValorPIS += movimento.ValorPIS;
                // With a positive per-unit rate and the setting on, BASE goes to QuantidadeBasePIS
                // instead of BasePIS. Example: AliqPisValor 0.5 and BasePIS 1000 leave BasePIS
                // unchanged and add 1000 to QuantidadeBasePIS. This line tests the movement's
                // rate, while the next line tests the rate stored on the record at creation.
                apuracao.BasePIS += movimento.AliqPisValor > decimal.Zero && _entidade.ConsiderarAliqPisCofinsEmValor ? decimal.Zero : movimento.BasePIS;
                apuracao.QuantidadeBasePIS += apuracao.AliqPisValor > decimal.Zero && _entidade.ConsiderarAliqPisCofinsEmValor ? movimento.BasePIS : decimal.Zero;
                apuracao.ValorCOFINS += movimento.ValorCOFINS;
                apuracao.BaseCOFINS += movimento.AliqCofinsValor > decimal.Zero && _entidade.ConsiderarAliqPisCofinsEmValor ? decimal.Zero : movimento.BaseCOFINS;
                apuracao.QuantidadeBaseCOFINS += apuracao.AliqCofinsValor > decimal.Zero && _entidade.ConsiderarAliqPisCofinsEmValor ? movimento.BaseCOFINS : decimal.Zero;
                // Recomputed after every addition, so ValorReceitaBruta always reflects the
                // running totals.
                apuracao.ValorReceitaBruta = apuracao.DefinirValorReceitaBruta(registro);
            }

            // Same fields as the per-entity key minus Entidade, so movements of all entities
            // sharing the other attributes land in one record.
            string chaveApuracao = $"{registro}-{movimento.CstPis}-{movimento.AliqPIS}-{movimento.CstCOFINS}-{movimento.CFOP}-{movimento.AliqCOFINS}-{movimento.AccountCode}-{movimento.Model}-{movimento.Utilizacao}{(registro.Equals(ConstsPisCofins.REGISTRO_F120) ? movimento.BaseCalculoCreditoId.ToString() : string.Empty)}";

            if (!BaseApuracaoEntradas.TryGetValue(chaveApuracao, out var apuracaoGeral))
            {
                // Built exactly like the per-entity record above, with the same rate-in-value
                // rule.
                apuracaoGeral = DBTaxOne.CreateObject<ApuracaoPisCofinsContrib>();
                apuracaoGeral.ChaveBaseApuracao = chaveApuracao.MaxLength(254);
                apuracaoGeral.AliqPIS = movimento.AliqPisValor > decimal.Zero && _entidade.ConsiderarAliqPisCofinsEmValor ? decimal.Zero : movimento.AliqPIS;
                apuracaoGeral.AliqCOFINS = movimento.AliqCofinsValor > decimal.Zero && _entidade.ConsiderarAliqPisCofinsEmValor ? decimal.Zero : movimento.AliqCOFINS;
                apuracaoGeral.AliqCofinsValor = movimento.AliqCofinsValor > decimal.Zero && _entidade.ConsiderarAliqPisCofinsEmValor ? movimento.AliqCofinsValor : decimal.Zero;
                apuracaoGeral.AliqPisValor = movimento.AliqPisValor > decimal.Zero && _entidade.ConsiderarAliqPisCofinsEmValor ? movimento.AliqPisValor : decimal.Zero;
                apuracaoGeral.CSTPIS = movimento.CstPis;
                apuracaoGeral.CSTCOFINS = movimento.CstCOFINS;
                apuracaoGeral.IndOper = movimento.IndOper;
                apuracaoGeral.ContaContabil = movimento.AccountCode;
                apuracaoGeral.Observacoes = movimento.ObservacaoComplementar;
                apuracaoGeral.Cfop = movimento.CFOP;
                apuracaoGeral.Utilizacao = movimento.Utilizacao;
                apuracaoGeral.EntidadeId = PisCofinsSetting.EntidadeId;
                apuracaoGeral.PisCofinsSettingId = this.PisCofinsSetting.Id;
                apuracaoGeral.TipoCreditoId = movimento.TipoCreditoId;
                apuracaoGeral.BaseCalculoCreditoId = movimento.BaseCalculoCreditoId;
                apuracaoGeral.Registro = registro;
                apuracaoGeral.TipoApuracao = (int)TiposApuracaoContrib.Entrada;
                apuracaoGeral.Modelo = movimento.Model;
                apuracaoGeral.BensGrupoId = registro.Equals(ConstsPisCofins.REGISTRO_F120) ? movimento.BaseCalculoCreditoId : 0;
                BaseApuracaoEntradas.TryAdd(chaveApuracao, apuracaoGeral);
            }

            // Adds the same amounts as the per-entity branch, applied to the general record that
            // is always updated.
            apuracaoGeral.ValorMercadoria += movimento.ValorMercadoria;
            apuracaoGeral.ValorMercadoriaCustoEstoque += movimento.ValorMercadoriaCustoEstoque();
            apuracaoGeral.ValorContabil += movimento.ValorContabil;
            apuracaoGeral.ValorDesconto += movimento.DescontoTotalLinha();
            apuracaoGeral.ValorPIS += movimento.ValorPIS;
            // Same split as the per-entity branch: per-unit-rate movements add their base to
            // QuantidadeBasePIS, the others to BasePIS.
            apuracaoGeral.BasePIS += movimento.AliqPisValor > decimal.Zero && _entidade.ConsiderarAliqPisCofinsEmValor ? decimal.Zero : movimento.BasePIS;
            apuracaoGeral.QuantidadeBasePIS += apuracaoGeral.AliqPisValor > decimal.Zero && _entidade.ConsiderarAliqPisCofinsEmValor ? movimento.BasePIS : decimal.Zero;
            apuracaoGeral.ValorCOFINS += movimento.ValorCOFINS;
            apuracaoGeral.BaseCOFINS += movimento.AliqCofinsValor > decimal.Zero && _entidade.ConsiderarAliqPisCofinsEmValor ? decimal.Zero : movimento.BaseCOFINS;
            apuracaoGeral.QuantidadeBaseCOFINS += apuracaoGeral.AliqCofinsValor > decimal.Zero && _entidade.ConsiderarAliqPisCofinsEmValor ? movimento.BaseCOFINS : decimal.Zero;
            apuracaoGeral.ValorReceitaBruta = apuracaoGeral.DefinirValorReceitaBruta(registro);
        }

        /// <summary>
        /// Feeds one movement into both the PIS and the COFINS dictionaries. Each keeps its own key
        /// layout, so the same movement may join different groupings in each.
        /// </summary>
        public void ConsiderarBaseApuracao(MovimentoContrib movimento, string registro)
        {
            ConsiderarBaseApuracaoPis(movimento, registro);
            ConsiderarBaseApuracaoConfins(movimento, registro);
        }

        /// <summary>
        /// The PIS key includes AliqCOFINS but not CstCOFINS or Utilizacao. CstCOFINS and
        /// Utilizacao on the record therefore come from the first movement with that key.
        /// </summary>
        private void ConsiderarBaseApuracaoPis(MovimentoContrib movimento, string registro)
        {
            string chaveApuracao = $"{registro}-{movimento.CstPis}-{movimento.AliqPIS}-{movimento.AliqCOFINS}-{movimento.CFOP}-{movimento.AccountCode}-{movimento.Model}";

            if (!BaseApuracaoPIS.TryGetValue(chaveApuracao, out var apuracao))
            {
                apuracao = DBTaxOne.CreateObject<ApuracaoPisCofinsContrib>();
                apuracao.CSTCOFINS = movimento.CstCOFINS;
                apuracao.ChaveBaseApuracao = chaveApuracao.MaxLength(254);
                // Unlike the input bases, this does not check ConsiderarAliqPisCofinsEmValor: any
                // positive AliqPisValor switches the record to per-unit rate and zeroes the
                // percentage.
                apuracao.AliqPIS = movimento.AliqPisValor > decimal.Zero ? decimal.Zero : movimento.AliqPIS;
                apuracao.AliqCOFINS = movimento.AliqCofinsValor > decimal.Zero ? decimal.Zero : movimento.AliqCOFINS;
                // AliqPisValor is copied as is, so the QuantidadeBasePIS test below depends on the
                // first movement's per-unit rate.
                apuracao.AliqPisValor = movimento.AliqPisValor;
                apuracao.CSTPIS = movimento.CstPis;
                apuracao.IndOper = movimento.IndOper;
                apuracao.ContaContabil = movimento.AccountCode;
                apuracao.EntidadeId = PisCofinsSetting.EntidadeId;
                apuracao.PisCofinsSettingId = this.PisCofinsSetting.Id;
                apuracao.Registro = registro;
                apuracao.TipoApuracao = (int)TiposApuracaoContrib.Pis;
                apuracao.Modelo = movimento.Model;
                apuracao.Cfop = movimento.CFOP;
                apuracao.Utilizacao = movimento.Utilizacao;
                BaseApuracaoPIS.TryAdd(chaveApuracao, apuracao);
            }

            apuracao.ValorMercadoria += movimento.ValorMercadoria;
            apuracao.ValorMercadoriaCustoEstoque += movimento.ValorMercadoriaCustoEstoque();
            apuracao.ValorContabil += movimento.ValorContabil;
            apuracao.ValorDesconto += movimento.DescontoTotalLinha();
            apuracao.ValorPIS += movimento.ValorPIS;
            // The base goes either to BasePIS or to QuantidadeBasePIS, never both. For example, a
            // BasePIS of 200 with AliqPisValor 0 adds 200 to BasePIS only.
            apuracao.BasePIS += movimento.AliqPisValor > decimal.Zero ? decimal.Zero : movimento.BasePIS;
            apuracao.QuantidadeBasePIS += apuracao.AliqPisValor > decimal.Zero ? movimento.BasePIS : decimal.Zero;
            apuracao.ValorReceitaBruta = apuracao.DefinirValorReceitaBruta(registro);

        }

        /// <summary>
        /// Before the key is built, C181 movements are filed as C185 and D601 movements as D605, so
        /// their COFINS amounts are grouped and stored under those registers.
        /// </summary>
        private void ConsiderarBaseApuracaoConfins(MovimentoContrib movimento, string registro)
        {
            if (registro == ConstsPisCofins.REGISTRO_C181)
            {
                registro = ConstsPisCofins.REGISTRO_C185;
            }
            if (registro == ConstsPisCofins.REGISTRO_D601)
            {
                registro = ConstsPisCofins.REGISTRO_D605;
            }

            // The COFINS key leaves out CstPis and AliqPIS. CSTPIS on the record is taken from the
            // first movement with this key.
            string chaveApuracao = $"{registro}-{movimento.CstCOFINS}-{movimento.AliqCOFINS}-{movimento.CFOP}-{movimento.AccountCode}-{movimento.Model}";

            if (!BaseApuracaoCOFINS.TryGetValue(chaveApuracao, out var apuracao))
            {
                apuracao = DBTaxOne.CreateObject<ApuracaoPisCofinsContrib>();
                apuracao.CSTPIS = movimento.CstPis;
                apuracao.ChaveBaseApuracao = chaveApuracao.MaxLength(254);
                // As in the PIS method, any positive per-unit COFINS rate zeroes the percentage
                // rate, with no entity setting involved.
                apuracao.AliqCOFINS = movimento.AliqCofinsValor > decimal.Zero ? decimal.Zero : movimento.AliqCOFINS;
                apuracao.AliqCofinsValor = movimento.AliqCofinsValor;
                apuracao.CSTCOFINS = movimento.CstCOFINS;
                apuracao.IndOper = movimento.IndOper;
                apuracao.ContaContabil = movimento.AccountCode;
                apuracao.EntidadeId = PisCofinsSetting.EntidadeId;
                apuracao.PisCofinsSettingId = this.PisCofinsSetting.Id;
                apuracao.Registro = registro;
                apuracao.TipoApuracao = (int)TiposApuracaoContrib.Cofins;
                apuracao.Modelo = movimento.Model;
                apuracao.Cfop = movimento.CFOP;
                apuracao.Utilizacao = movimento.Utilizacao;
                BaseApuracaoCOFINS.TryAdd(chaveApuracao, apuracao);
            }

            apuracao.ValorMercadoria += movimento.ValorMercadoria;
            apuracao.ValorMercadoriaCustoEstoque += movimento.ValorMercadoriaCustoEstoque();
            apuracao.ValorContabil += movimento.ValorContabil;
            apuracao.ValorDesconto += movimento.DescontoTotalLinha();
            apuracao.ValorCOFINS += movimento.ValorCOFINS;
            // The base goes either to BaseCOFINS or to QuantidadeBaseCOFINS, depending on whether
            // a per-unit COFINS rate is present.
            apuracao.BaseCOFINS += movimento.AliqCofinsValor > decimal.Zero ? decimal.Zero : movimento.BaseCOFINS;
            apuracao.QuantidadeBaseCOFINS += apuracao.AliqCofinsValor > decimal.Zero ? movimento.BaseCOFINS : decimal.Zero;
            apuracao.ValorReceitaBruta = apuracao.DefinirValorReceitaBruta(registro);
        }

        /// <summary>
        /// Runs the full assessment only when StatusApuracaoPisCofins is NaoApurado; otherwise the
        /// call does nothing. The status is set to Apurado only after every step succeeds, so a
        /// failure leaves the setting unassessed and the method can be run again.
        /// </summary>
        public void ApurarImposto()
        {
            try
            {
                if (PisCofinsSetting.StatusApuracaoPisCofins == (int)EnumStatusApuracao.NaoApurado)
                {
                    // Clears the previous assessment before the new records are built and saved.
                    PisCofinsServico.RemoverApuracaoAntiga(PisCofinsSetting);

                    // Remover apenas os gerados automaticamente
                    M100Records.RemoveAll(x => !x.GeradosManualmente);
                    // Manually created M100/M500 entries survive, so the calculation below works
                    // alongside them.
                    M500Records.RemoveAll(x => !x.GeradosManualmente);

                    // The calculation receives the PIS, COFINS and input dictionaries filled by
                    // the ConsiderarBaseApuracao methods, so those must be populated before this
                    // call.
                    new ApuracaoImpostoPisCofins(this)
                        .ApurarImposto(BaseApuracaoPIS, BaseApuracaoCOFINS, BaseApuracaoEntradas);

                    // All four M lists are persisted after the calculation, including the
                    // M100/M500 entries kept from manual creation.
                    M100Records.ForEach(c => c.Add());
                    M500Records.ForEach(c => c.Add());
                    M200Records.ForEach(c => c.Add());
                    M600Records.ForEach(c => c.Add());

                    // Base records are saved only after the M records.
                    SalvarBaseApuracao();
                    //Para DCONT, gerar campo M200 e M600 mesmo que zerados
                    AdicionarRegistroM200M600Vazio();
                    // After the call above both lists hold at least one record, so FirstOrDefault
                    // finds it and the fallback object is not used.
                    var m200 = M200Records.FirstOrDefault() ?? new PisCofinsM200();
                    var m600 = M600Records.FirstOrDefault() ?? new PisCofinsM600();
                    var registroM211 = m200.M210List.SelectMany(c => c.M215List).ToList();
                    var registroM611 = m600.M610List.SelectMany(c => c.M615List).ToList();
                    PisCofinsServico.AdicionarRegistro1050ComBaseNaApuracao(registroM211, registroM611, PisCofinsSetting.Id, EntidadeId, DataFinal);
                    CarregadorRegistros1050();

                    // Marking the setting as Apurado stops later calls from running the assessment
                    // again.
                    PisCofinsSetting.StatusApuracaoPisCofins = (int)EnumStatusApuracao.Apurado;
                    PisCofinsSetting.Update();
                }
            }
            catch (Exception ex)
            {
                // The new exception carries the original only as text inside the message, not as
                // InnerException.
                throw new Exception($"Erro ao apurar Pis/Cofins: \n {ex}");
            }
        }

        /// <summary>
        /// Persists every record in the PIS, COFINS and input dictionaries, one Add per entry.
        /// </summary>
        private void SalvarBaseApuracao()
        {
            foreach (var item in BaseApuracaoPIS)
            {
                item.Value.Add();
            }
            foreach (var item in BaseApuracaoCOFINS)
            {
                item.Value.Add();
            }
            foreach(var item in BaseApuracaoEntradas)
            {
                item.Value.Add();
            }
        }

        /// <summary>
        /// Creates an empty M200 and/or M600 for the setting, dated at DataInicial, when the
        /// calculation produced none. Because these are created after the persistence loop in
        /// ApurarImposto, they are saved here directly through DBTaxOne.Save.
        /// </summary>
        private void AdicionarRegistroM200M600Vazio()
        {
            if (!M200Records.Any())
            {
                PisCofinsM200 m200 = DBTaxOne.CreateObject<PisCofinsM200>();
                m200.PisCofinsSettingId = PisCofinsSetting.Id;
                m200.DocDate = PisCofinsSetting.DataInicial;
                m200.EntidadeId = PisCofinsSetting.EntidadeId;
                M200Records.Add(m200);
                DBTaxOne.Save(m200);
            }

            if (!M600Records.Any())
            {
                PisCofinsM600 m600 = DBTaxOne.CreateObject<PisCofinsM600>();
                m600.PisCofinsSettingId = PisCofinsSetting.Id;
                m600.DocDate = PisCofinsSetting.DataInicial;
                m600.EntidadeId = PisCofinsSetting.EntidadeId;
                M600Records.Add(m600);
                DBTaxOne.Save(m600);
            }
        }

        ///<summary>
        /// Irá exibir os registros de ajustes criados de forma manualmente, 
        /// Motivo: Esses registros não são criados em tela, mas apenas no momento de Apuração de PisCofins
        /// </summary>
        private void DefinirRegistrosCriadosManualmentes()
        {
            // The calls run M220/M620, then M230/M630, then M211/M215, then M611/M615.
            DefinirRegistrosM220CriadosManualmente();
            DefinirRegistrosM620CriadosManualmente();
            DefinirRegistrosM230CriadosManualmente();
            DefinirRegistrosM630CriadosManualmente();
            DefinirRegistrosM211CriadosManualmente();
            DefinirRegistrosMM215CriadosManualmente();
            DefinirRegistrosM611CriadosManualmente();
            DefinirRegistrosMM615CriadosManualmente();
        }

        /// <summary>
        /// Gathers the M230 entries marked GeradoAutomatico false from every M210 of the first
        /// M200. When there is no M200, the list is left untouched.
        /// </summary>
        private void DefinirRegistrosM230CriadosManualmente()
        {
            var m200 = M200Records.FirstOrDefault();
            if (m200 is null) return;

            foreach (var item in m200.M210List)
            {
                var m230Criados = item.M230List.Where(c => c.GeradoAutomatico is false).ToList();
                // AddRange appends without clearing, so calling this again adds the same entries a
                // second time.
                AjustesRegistroM230CriadosManualmente.AddRange(m230Criados);
            }
        }
    }
}
