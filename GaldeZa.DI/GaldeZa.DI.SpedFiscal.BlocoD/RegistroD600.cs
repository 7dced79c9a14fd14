/*
 * Writes consolidated D600 lines only for profile B establishments that are not flagged
 * OptanteConvenio11503Icms. It writes one line per group of outgoing model 21 and 22 movements
 * that share movement indicator, model, situation, series, sub-series, consumption class and
 * document date, ordered by date. After each parent line, the group's movements are passed to the
 * child records in RegistroFilhos. The municipality IBGE code is resolved once per call and shared
 * by every line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.TabelasTemporarias;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD600 : Registro, IRegistroMovimentoPai
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);

        private readonly NumericoCodigoIdentificacao _codigoMunicipio =
            new NumericoCodigoIdentificacao("COD_MUN", 7, false);

        private readonly Alpha _serie = new Alpha("SER", 4, false);

        private readonly Alpha _subSerie = new Alpha("SUB", 3, false);

        private readonly NumericoCodigoIdentificacao _codigoClasseConsumo =
            new NumericoCodigoIdentificacao("COD_CONS", 2, false);

        private readonly Numerico _quantidadeDocumentos = new Numerico("QTD_CONS", 18, true, false, 0);
        private readonly NumericoData _dataDocumentos = new NumericoData("DT_DOC", true);
        private readonly Numerico _valorDocumentos = new Numerico("VL_DOC", 18, true);
        private readonly Numerico _valorDescontos = new Numerico("VL_DESC", 18, false);
        private readonly Numerico _valorServico = new Numerico("VL_SERV", 18, false);
        private readonly Numerico _valorServicoNaoTribIcms = new Numerico("VL_SERV_NT", 18, false);
        private readonly Numerico _valorTerceiros = new Numerico("VL_TERC", 18, false);
        private readonly Numerico _valorOutrasDa = new Numerico("VL_DA", 18, false);
        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS", 18, false);
        private readonly Numerico _icms = new Numerico("VL_ICMS", 18, false);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false);

        public RegistroD600(IFiscalStore fiscalStore) : base("D600")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_codigoModelo);
            this.AddField(_codigoMunicipio);
            this.AddField(_serie);
            this.AddField(_subSerie);
            this.AddField(_codigoClasseConsumo);
            this.AddField(_quantidadeDocumentos);
            this.AddField(_dataDocumentos);
            this.AddField(_valorDocumentos);
            this.AddField(_valorDescontos);
            this.AddField(_valorServico);
            this.AddField(_valorServicoNaoTribIcms);
            this.AddField(_valorTerceiros);
            this.AddField(_valorOutrasDa);
            this.AddField(_baseIcms);
            this.AddField(_icms);
            this.AddField(_valorPis);
            this.AddField(_valorCofins);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Any other profile, or an establishment flagged OptanteConvenio11503Icms, produces
            // neither D600 lines nor children.
            if (_fiscalStore.PerfilSpedFiscalEnum != PerfilSpedFiscalEnum.perfilB
                || _fiscalStore.Estabelecimento.OptanteConvenio11503Icms)
            {
                return;
            }

            // Movements are narrowed to models 21 and 22 and to outgoing ones, then passed through
            // SomenteSituacoesDiferentes with situation codes 02 to 05.
            var movimentosPorModeloESerieESub = _fiscalStore.Movimentos
                .SomenteModelos(ModelosRegistroD600)
                .SomenteSaidas()
                .SomenteSituacoesDiferentes(SituacoesDiferentes);

            // Looked up once, outside the loop, because every line uses the establishment's
            // municipality.
            var ibege = GetIbege(_fiscalStore.Estabelecimento.CodigoMunicipio);
            // The document date is part of the key and the groups are ordered by it, so each date
            // gets its own run of lines.
            foreach (var movimentoGroup in movimentosPorModeloESerieESub.GroupBy(c =>
                    new
                    {
                        c.IndicadorMovimento, c.Model, c.Situacao, c.SeriesStr, c.SubStr,
                        c.ClasseConsumoTipoAssinante, c.DocDoc
                    })
                .OrderBy(c => c.Key.DocDoc))
            {
                _codigoModelo.Value = movimentoGroup.Key.Model;
                _codigoMunicipio.Value = ibege;
                _serie.Value = movimentoGroup.Key.SeriesStr;
                _subSerie.Value = movimentoGroup.Key.SubStr;
                _codigoClasseConsumo.Value = movimentoGroup.Key.ClasseConsumoTipoAssinante;
                // Counts distinct Serial values rather than movements. For example, three items
                // from serial 10 and one from serial 11 give 2 documents. The count is stored as a
                // string.
                _quantidadeDocumentos.Value = movimentoGroup.GroupBy(c => c.Serial).Count().ToString();
                _dataDocumentos.Value = movimentoGroup.Key.DocDoc;
                // Document total, base and ICMS use the Mod21-specific amounts. Discounts, service
                // value, PIS and COFINS are plain sums of the line amounts.
                _valorDocumentos.Value = movimentoGroup.Sum(v => v.ContabilMod21);
                _valorDescontos.Value = movimentoGroup.Sum(v => v.DescontoTotalLinha);
                _valorServico.Value = movimentoGroup.Sum(v => v.ValorMercadoria);
                _baseIcms.Value = movimentoGroup.Sum(v => v.BaseIcmsMod21);
                _icms.Value = movimentoGroup.Sum(v => v.ValorIcmsMod21);
                _valorPis.Value = movimentoGroup.Sum(v => v.ValorPis);
                _valorCofins.Value = movimentoGroup.Sum(v => v.ValorCofins);
                AppendLine(stringBuilder);

                // Called after AppendLine so the children follow their parent line, and they
                // receive only that group's movements.
                RegistroFilhos.Append(stringBuilder, movimentoGroup);
            }
        }

        /// <summary>
        /// SingleOrDefault returns null when no municipality has the ID, which leaves COD_MUN null.
        /// It throws if more than one municipality matches.
        /// </summary>
        private object GetIbege(int municipio)
        {
            return _fiscalStore.Municipios.SingleOrDefault(v => v.ID == municipio)?.CodigoIBGE;
        }

        /// <summary>
        /// Holds the child writers for each D600 group. The constructor leaves it unset, so it must
        /// be assigned from outside.
        /// </summary>
        public System.Collections.Generic.IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
        private static readonly string[] ModelosRegistroD600 = { "21", "22" };
        private static readonly string[] SituacoesDiferentes = { "02", "03", "04", "05" };
    }
}
