/*
 * Builds this record's consolidated lines for one establishment. It gathers movements from the
 * contribution store, groups them, and for each group fills the field objects, writes one line and
 * passes that group's movements to every child record. The field objects are instance state that
 * each group overwrites, so AppendLine must run after all of them are set and before the next
 * group starts. The constructor registers the fields once, and Append then runs once per parent
 * key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Constantes;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC600 : Registro
    {
        /// <summary>
        /// These are the document model codes for the main movement set; model 55 is handled
        /// separately in Append.
        /// </summary>
        private static readonly string[] MODELOS = { "06", "29", "28", "66" };

        private readonly IContribStore _storeContrib;

        /// <summary>
        /// The field objects are declared in the same sequence that AddFields registers them.
        /// </summary>
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly NumericoCodigoIdentificacao _codigoMunicipio = new NumericoCodigoIdentificacao("COD_MUN", 7, false);
        private readonly Alpha _serie = new Alpha("SER", 4, false);
        private readonly Numerico _subSerie = new Numerico("SUB", 3, true);

        private readonly NumericoCodigoIdentificacao _codigoClasseConsumo = new NumericoCodigoIdentificacao("COD_CONS", 2, false);
        private readonly Numerico _quantidadeDocumentos = new Numerico("QTD_CONS", 19, true);
        private readonly Numerico _quantidadeDocumentosCancelados = new Numerico("QTD_CANC", 19, true);

        private readonly NumericoData _dataDocumentos = new NumericoData("DT_DOC", true);

        private readonly Numerico _valorDocumentos = new Numerico("VL_DOC", 19, true, scale: 2);
        private readonly Numerico _valorDescontos = new Numerico("VL_DESC", 19, scale: 2);
        private readonly Numerico _consumoTotal = new Numerico("CONS", 19, scale: 0);
        private readonly Numerico _valorFornecimento = new Numerico("VL_FORN", 19, scale: 2);
        private readonly Numerico _valorServicoNaoTribIcms = new Numerico("VL_SERV_NT", 19, scale: 2);
        private readonly Numerico _valorTerceiricazao = new Numerico("VL_TERC", 19, scale: 2);
        private readonly Numerico _valorDespesasAcessorias = new Numerico("VL_DA", 19, scale: 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 19, scale: 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 19, scale: 2);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 19, scale: 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 19, scale: 2);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, true, scale: 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, true, scale: 2);


        /// <summary>
        /// The store is kept for Append; fields are registered here so that every instance has the
        /// full field set before its first Append.
        /// </summary>
        public RegistroC600(IContribStore storeContrib) : base(RegistrosDefinicoes.REGISTRO_C600)
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        /// <summary>
        /// The fields are registered in the sequence of the record layout; moving a call changes
        /// where that field is registered.
        /// </summary>
        private void AddFields()
        {
            this.AddField(_codigoModelo);
            this.AddField(_codigoMunicipio);
            this.AddField(_serie);
            this.AddField(_subSerie);

            this.AddField(_codigoClasseConsumo);
            this.AddField(_quantidadeDocumentos);
            this.AddField(_quantidadeDocumentosCancelados);
            this.AddField(_dataDocumentos);

            this.AddField(_valorDocumentos);
            this.AddField(_valorDescontos);
            this.AddField(_consumoTotal);
            this.AddField(_valorFornecimento);
            this.AddField(_valorServicoNaoTribIcms);
            this.AddField(_valorTerceiricazao);
            this.AddField(_valorDespesasAcessorias);
            this.AddField(_valorBaseIcms);
            this.AddField(_valorIcms);
            this.AddField(_valorBaseIcmsSt);
            this.AddField(_valorIcmsSt);
            this.AddField(_valorPis);
            this.AddField(_valorCofins);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var modelos55 = new[] { "55" };
            // The establishment is read from the parent key; every query below is narrowed to it.
            var estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();

            // This query is the base for both the non-cancelled and the cancelled sets, which
            // share the establishment, model and contribution filters.
            var movimentos = _storeContrib.Movimentos                
                .SomenteEstabelecimento(estabelecimento)
                .SomenteModelos(MODELOS)
                .SomenteContribuicaoSocial();

            // Non-cancelled movements must carry both PIS and COFINS to be included.
            var movMaoPis = movimentos
                .SomenteNaoCancelados()
                .SomenteComPis()
                .SomenteComCofins();
            

            var movCancelados = movimentos
                .SomenteCancelados();

            // This adds model 55 exit documents carrying the energy-supply CFOPs, which the main
            // model list does not cover.
            var movNotaEletronicaEnergiaEletricaModeloNFe = _storeContrib.Movimentos
                .SomenteEstabelecimento(estabelecimento)
                .SomenteSaidas()
                .SomenteModelos(modelos55)
                .SomenteComCfops(ConstsPisCofins.CfopFornecimentoEnergia);


            // The list concatenates three sets in order: non-cancelled, model 55 energy, and
            // cancelled.
            var lista = movMaoPis.ToList();

            lista.AddRange(movNotaEletronicaEnergiaEletricaModeloNFe.ToList());

            lista.AddRange(movCancelados.ToList());


            // This optional step adds model 55 exits selected by NCM when the setting is on.
            if (_storeContrib.PisCofinsSetting.ConsiderarNotasC600PorNcm)
            {

                // NCMs are reduced to digits and deduplicated so that formatted and unformatted
                // codes match the same way.
                var ncmRegistroC600 = _storeContrib.DefinicoesNcmRegistroC600List.Select(ncm => ncm.NCM.OnlyNumbers()).Distinct().ToArray();

                var movNotaEletronicaModeloderivadaEnergiaModeloNFe = _storeContrib.Movimentos
                .SomenteEstabelecimento(estabelecimento)
                .SomenteSaidas()
                .SomenteModelos(modelos55)
                .SomenteComNcm(ncmRegistroC600);

                // Documents already taken by the CFOP filter are skipped, matched on DocEntry plus
                // ObjType, so one document is not counted twice.
                lista.AddRange(movNotaEletronicaModeloderivadaEnergiaModeloNFe.Where(c => !movNotaEletronicaEnergiaEletricaModeloNFe.Any(m => m.DocEntry == c.DocEntry && m.ObjType == c.ObjType)));

            }

            var movimentosLista = lista;
                
            // With nothing collected, no line is written and no child record is called.
            if (movimentosLista.IsEmpty())
            {
                return;
            }

            // Movements that share model, municipality, series, subseries, posting date and
            // consumer class collapse into one line; any difference in these starts a new line.
            var agrupadoPorModeloCodIbgeSerieEConsumidor = movimentosLista.GroupBy(c => new
            {
                c.Model,
                c.CodIBGE,
                c.SeriesStr,
                c.SubStr,
                DocDate = c.DocLanc,
                c.EnergConsCls,
            });

            foreach (var movimentos66 in agrupadoPorModeloCodIbgeSerieEConsumidor)
            {

                _codigoModelo.Value = movimentos66.Key.Model;
                _codigoMunicipio.Value = movimentos66.Key.CodIBGE;
                _serie.Value = movimentos66.Key.SeriesStr;
                _subSerie.Value = movimentos66.Key.SubStr;
                // The class is left-padded with a literal zero, so class 3 is written as "03".
                _codigoClasseConsumo.Value = $"0{ movimentos66.Key.EnergConsCls }";
                // This count includes cancelled movements; the next field counts only the
                // cancelled ones within the same group.
                _quantidadeDocumentos.Value = movimentos66.Count();
                _quantidadeDocumentosCancelados.Value = movimentos66.AsQueryable().SomenteCancelados().Count();
                _dataDocumentos.Value = movimentos66.Key.DocDate;
                _valorDocumentos.Value = movimentos66.Sum(c => c.ValorContabil);
                _valorDescontos.Value = movimentos66.Sum(c => c.DescontoTotalLinha());
                // Consumption is a quantity, not money, hence scale 0 on this field.
                _consumoTotal.Value = movimentos66.Sum(c => c.Qtd);
                _valorFornecimento.Value = movimentos66.Sum(c => c.ValorMercadoria);

                // The non-taxed service value is the sum of ICMS exempt plus ICMS other amounts;
                // e.g. 10.00 and 5.50 give 15.50.
                _valorServicoNaoTribIcms.Value = movimentos66.Sum(c => c.ValorICMSIsentas + c.ValorICMSOutras);
                // Third-party value is always written as zero.
                _valorTerceiricazao.Value = 0;
                _valorDespesasAcessorias.Value = movimentos66.Sum(c => c.ValorOutrasDA);
                _valorBaseIcms.Value = movimentos66.Sum(c => c.BaseICMS);
                _valorIcms.Value = movimentos66.Sum(c => c.ValorICMS);
                _valorBaseIcmsSt.Value = movimentos66.Sum(c => c.BaseICMSSt);
                _valorIcmsSt.Value = movimentos66.Sum(c => c.ValorICMSSt);
                _valorPis.Value = movimentos66.Sum(c => c.ValorPIS);
                _valorCofins.Value = movimentos66.Sum(c => c.ValorCOFINS);
                AppendLine(stringBuilder);

                // The group is materialized once so that every child record receives the same list
                // as its parent key.
                var movimentos66Lista = movimentos66.ToList();

                foreach (var registro in Registros)
                {
                    registro.Append(stringBuilder, movimentos66Lista);
                }
            }
        }
    }
}
