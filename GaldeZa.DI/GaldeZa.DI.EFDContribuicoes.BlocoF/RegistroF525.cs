/*
 * Writes F525 lines for one establishment from the store's revenue movements, followed by the
 * store's manually entered F525 records. Movements are filtered to the establishment and split
 * into LCM and non-LCM rows. Non-LCM rows are grouped by client, document or item, according to
 * the store's indicator. LCM rows are grouped by account code. Groups whose total is negative are
 * skipped. Each remaining group fills the shared field objects, is passed to the PIS/COFINS
 * service and is written with AppendLine, so filling a group must finish before its line is
 * written.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF525 : Sped.Registro, IRegistroEstabelecimento
    {
        private readonly Numerico _vlrTotalReceitaRecebida = new Numerico("VL_REC", 19, true);
        private readonly NumericoCodigoIdentificacao _indicadorComposicaoReceita = new NumericoCodigoIdentificacao("IND_REC", 2);
        private readonly AlphaCodigoIndentificacao _cnpjCpf = new AlphaCodigoIndentificacao("CNPJ_CPF");
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC", 60);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);
        private readonly Numerico _valorReceitaDetalhada = new Numerico("VL_REC_DET", 19, true);

        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2);
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2);
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255);
        private readonly Alpha _codigoConta = new Alpha("COD_CTA", 60);

        /// <summary>
        /// Set only by the public Append overload; the override reads its Codigo, so that overload
        /// must run first or the override dereferences null.
        /// </summary>
        private Sped.Models.Estabelecimento _estabelecimento;
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Written into INFO_COMPL, and only for rows whose indicator resolves to Outros.
        /// </summary>
        private const string _lcm = "Lançamento Contábil Manual";

        public RegistroF525(IContribStore storeContrib) : base("F525")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_vlrTotalReceitaRecebida);
            AddField(_indicadorComposicaoReceita);
            AddField(_cnpjCpf);
            AddField(_numeroDocumento);
            AddField(_codigoItem);
            AddField(_valorReceitaDetalhada);
            AddField(_cstPis);
            AddField(_cstCofins);
            AddField(_informacaoComplementar);
            AddField(_codigoConta);
        }

        /// <summary>
        /// Entry point: stores the establishment for the override to use, then writes every line
        /// for it.
        /// </summary>
        public void Append(Sped.IStringBuilder stringBuilder, Sped.Models.Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            // Passes an empty key array because the override ignores chaveRegistroSuperior.
            Append(stringBuilder, new object[0]);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Materialized once so the grouping methods below do not re-run the store query.
            var movimento = _storeContrib.MovimentoReceitaCaixa.Where(c => c.EntidadeId == _estabelecimento.Codigo).ToList();

            // When the store's indicator is Outros or any other unlisted value, no automatic lines
            // are written and only the manual records below appear.
            switch (_storeContrib.IndicadorComposicaoReceita)
            {
                case IndicadorComposicaoReceitaEnum.Clientes:
                    AppendCliente(stringBuilder, movimento);
                    break;
                case IndicadorComposicaoReceitaEnum.DocumentoFiscal:
                    {
                        AppendDocumentoFiscal(stringBuilder, movimento);
                        break;
                    }
                case IndicadorComposicaoReceitaEnum.ItemVendido:
                    {
                        AppendItemVendido(stringBuilder, movimento);
                        break;
                    }
            }
            
            // Manual records always follow the automatic lines, whatever the indicator.
            AppendRegistrosF525GeradosManualmente(stringBuilder);
        }

        private void AppendRegistrosF525GeradosManualmente(Sped.IStringBuilder stringBuilder)
        {
            // Only records with GeradoAutomatico false are written here; automatically generated
            // records in F525Records are not repeated.
            foreach (var registro in _storeContrib.F525Records.Where(x => !x.GeradoAutomatico))
            {
                _vlrTotalReceitaRecebida.Value = registro.TotalReceitaRecebida;
                // The stored origin is converted to int and cast to the enum, so it must hold a
                // numeric value that matches an enum member.
                _indicadorComposicaoReceita.Value = (IndicadorComposicaoReceitaEnum)registro.OrigemReceitaRecebida.To<int>();
                _cnpjCpf.Value = registro.CPFCNPJParticipante;
                _numeroDocumento.Value = registro.Documento;
                _codigoItem.Value = registro.Item;
                _valorReceitaDetalhada.Value = registro.ReceitasDetalhadas;

                _cstPis.Value = registro.CSTPIS;
                _cstCofins.Value = registro.CSTCOFINS;
                _informacaoComplementar.Value = registro.InfCompl;
                _codigoConta.Value = registro.ContaContabil;

                // Writes whatever the field objects hold at this moment, which is why every field
                // is reassigned first.
                AppendLine(stringBuilder);
            }
        }

        private void AppendItemVendido(Sped.IStringBuilder stringBuilder, IEnumerable<MovimentoReceitaCaixa> movimentoAgrupado)
        {
            var listMovNaoLcm = movimentoAgrupado.Where(c => c.InvType != Consts.TipoLCM).ToList();
            var listMovLcm = movimentoAgrupado.Where(c => c.InvType == Consts.TipoLCM).ToList();
            // Grouping by an anonymous type compares ItemCode by value, so rows with equal codes
            // fall into one line.
            foreach (var resultado in listMovNaoLcm.GroupBy(c => new
            {
                c.ItemCode,
            }))
            {
                var movimento = resultado.ToList();
                // A group with rows of 100 and -150 totals -50 and is dropped, while a total of
                // exactly zero is still written.
                if (movimento.Sum(v => v.SumAppliedLine) < 0)
                {
                    continue;
                }
                SetMovimento(movimento);
                AppendLine(stringBuilder);
            }

            // LCM rows never take part in the item grouping; they are written per account after
            // the item lines.
            if (listMovLcm.Any())
            {
                AppendContaContabil(stringBuilder, listMovLcm);
            }
        }

        private void AppendDocumentoFiscal(Sped.IStringBuilder stringBuilder, IEnumerable<MovimentoReceitaCaixa> movimentoAgrupado)
        {
            var listMovNaoLcm = movimentoAgrupado.Where(c => c.InvType != Consts.TipoLCM).ToList();
            var listMovLcm = movimentoAgrupado.Where(c => c.InvType == Consts.TipoLCM).ToList();
            // Rows sharing a Serial become one line carrying that document number.
            foreach (var resultado in listMovNaoLcm.GroupBy(c => new
            {
                c.Serial,
            }))
            {
                var movimento = resultado.ToList();
                if (movimento.Sum(v => v.SumAppliedLine) < 0)
                {
                    continue;
                }
                SetMovimento(movimento);
                AppendLine(stringBuilder);
            }
            if (listMovLcm.Any())
            {
                AppendContaContabil(stringBuilder, listMovLcm);
            }
        }

        private void AppendCliente(Sped.IStringBuilder stringBuilder, IEnumerable<MovimentoReceitaCaixa> movimentoAgrupado)
        {
            var listMovNaoLcm = movimentoAgrupado.Where(c => c.InvType != Consts.TipoLCM).ToList();
            var listMovLcm = movimentoAgrupado.Where(c => c.InvType == Consts.TipoLCM).ToList();

            // The key holds all three values, so one CardCode with two different CNPJ values gives
            // two lines.
            foreach (var resultado in listMovNaoLcm.GroupBy(c => new {
                      c.CardCode,
                      c.CNPJ,
                      c.Cpf
                  }))
            {
                var movimento = resultado.ToList();
                if (movimento.Sum(v => v.SumAppliedLine) < 0)
                {
                    continue;
                }
                SetMovimento(movimento);
                AppendLine(stringBuilder);
            }
            if (listMovLcm.Any())
            {
                AppendContaContabil(stringBuilder, listMovLcm);
            }
        }

        /// <summary>
        /// Called only with LCM rows, so every group here resolves to Outros and carries the
        /// manual-entry text and its AcctCode.
        /// </summary>
        private void AppendContaContabil(Sped.IStringBuilder stringBuilder, IEnumerable<MovimentoReceitaCaixa> movimentoAgrupado)
        {
            foreach (var resultado in movimentoAgrupado.GroupBy(c => new {
                    c.AcctCode
                }))
            {
                var movimento = resultado.ToList();
                if (movimento.Sum(v => v.SumAppliedLine) < 0)
                {
                    continue;
                }
                SetMovimento(movimento);
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Fills all ten fields from one group and registers the result with the PIS/COFINS
        /// service; the caller writes the line afterwards.
        /// </summary>
        private void SetMovimento(IEnumerable<MovimentoReceitaCaixa> movimentoAgrupado)
        {
            // Lists passed by the callers are reused as they are, and anything else is copied once
            // before being summed.
            var movimento = movimentoAgrupado as IList<MovimentoReceitaCaixa> ?? movimentoAgrupado.ToList();
            var valor = movimento.Sum(v => v.SumAppliedLine);
            // A negative group returns before any field is assigned, so the fields keep the
            // previous group's values.
            if (valor < 0)
            {
                return;
            }

            // GroupBy never yields an empty group, so First is safe here; the first row supplies
            // the identifying values for the whole group.
            var c = movimento.First();
            _vlrTotalReceitaRecebida.Value = valor;
            var indicadorComposicaoReceita = ObterIndicadorComposicaoReceita(movimentoAgrupado);
            _indicadorComposicaoReceita.Value = indicadorComposicaoReceita;
            // An empty CNPJ falls back to Cpf; a null CNPJ is not equal to string.Empty, so null
            // is kept.
            _cnpjCpf.Value = c.CNPJ == string.Empty ? c.Cpf : c.CNPJ;
            // Participant identification is kept only for client-based lines, and is nulled for
            // every other indicator.
            _cnpjCpf.Value = indicadorComposicaoReceita == IndicadorComposicaoReceitaEnum.Clientes ? _cnpjCpf.Value : null;
            _numeroDocumento.Value = indicadorComposicaoReceita == IndicadorComposicaoReceitaEnum.DocumentoFiscal ? c.Serial : null;
            _codigoItem.Value = indicadorComposicaoReceita == IndicadorComposicaoReceitaEnum.ItemVendido ? c.ItemCode : null;
            _valorReceitaDetalhada.Value = valor;
            _cstPis.Value = c.CstPis;
            _cstCofins.Value = c.CstCofins;
            // Outros lines get the manual-entry text and the account code; every other line gets
            // empty strings, unlike the null used for the three fields above.
            _informacaoComplementar.Value = indicadorComposicaoReceita == IndicadorComposicaoReceitaEnum.Outros ? _lcm : string.Empty;
            _codigoConta.Value = indicadorComposicaoReceita == IndicadorComposicaoReceitaEnum.Outros ? c.AcctCode : string.Empty;
            // The service receives this instance after every field is set, so it reads the current
            // group's values through the public properties below.
            _storeContrib.PisCofinsServico.AdicionarF525Por(this, _storeContrib.PisCofinsSetting, indicadorComposicaoReceita);
        }

        /// <summary>
        /// Returns Outros when the configured indicator is Clientes, ItemVendido or DocumentoFiscal
        /// and the group has any LCM row; otherwise it returns the configured indicator. For
        /// example, with Clientes configured, an LCM-only account group gives Outros and a client
        /// group gives Clientes.
        /// </summary>
        private IndicadorComposicaoReceitaEnum ObterIndicadorComposicaoReceita(IEnumerable<MovimentoReceitaCaixa> movimentoAgrupado)
        {
            switch (_storeContrib.IndicadorComposicaoReceita)
            {
                case IndicadorComposicaoReceitaEnum.Clientes:
                    if (movimentoAgrupado.Where(c => c.InvType == Consts.TipoLCM).Any())
                    {
                        return IndicadorComposicaoReceitaEnum.Outros;
                    }
                    return IndicadorComposicaoReceitaEnum.Clientes;
                case IndicadorComposicaoReceitaEnum.ItemVendido:
                    if (movimentoAgrupado.Where(c => c.InvType == Consts.TipoLCM).Any())
                    {
                        return IndicadorComposicaoReceitaEnum.Outros;
                    }
                    return IndicadorComposicaoReceitaEnum.ItemVendido;
                case IndicadorComposicaoReceitaEnum.DocumentoFiscal:
                    if (movimentoAgrupado.Where(c => c.InvType == Consts.TipoLCM).Any())
                    {
                        return IndicadorComposicaoReceitaEnum.Outros;
                    }
                    return IndicadorComposicaoReceitaEnum.DocumentoFiscal;
                case IndicadorComposicaoReceitaEnum.Outros:
                    return IndicadorComposicaoReceitaEnum.Outros;
                // Any unlisted configured value is treated as Clientes.
                default:
                    return IndicadorComposicaoReceitaEnum.Clientes;
            }
        }

        /// <summary>
        /// These properties read the live field values, so they describe the group last passed to
        /// SetMovimento or the manual record last assigned; null text values read as "".
        /// </summary>
        public decimal VlrTotalReceitaRecebida => _vlrTotalReceitaRecebida.Value.To<decimal>();
        public string IndicadorComposicaoReceita => (_indicadorComposicaoReceita.Value == null ? "" : _indicadorComposicaoReceita.Value.ToString());
        public string CnpjCpf => (_cnpjCpf.Value == null ? "" : _cnpjCpf.Value.ToString());
        public string NumeroDocumento => (_numeroDocumento.Value == null ? "" : _numeroDocumento.Value.ToString());
        public string CodigoItem => (_codigoItem.Value == null ? "" : _codigoItem.Value.ToString());
        public decimal ValorReceitaDetalhada => _valorReceitaDetalhada.Value.To<decimal>();
        public string CSTPIS => (_cstPis.Value == null ? "" : _cstPis.Value.ToString());
        public string CSTCOFINS => (_cstCofins.Value == null ? "" : _cstCofins.Value.ToString());
        public string InformacaoComplementar => (_informacaoComplementar.Value == null ? "" : _informacaoComplementar.Value.ToString());
        public string CodigoConta => (_codigoConta.Value == null ? "" : _codigoConta.Value.ToString());
    }
}
