/*
 * Writes record 1400 lines, each holding an item code, a municipality code and a value, but only
 * when the store's Registro1400 flag is set. Append builds an exclusion list holding
 * Consts.DIPAM_24. EscreverMovimentos then selects qualifying movements through three filters over
 * _fiscalStore.Movimentos, groups them by item code and municipality, and writes one summed line
 * per group. EscreverInformacoesValoresAgregados then writes one line per entry of
 * _fiscalStore.ValoresAgregados, so those lines always follow the movement lines.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1400:Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);
        private readonly Numerico _codigoMunicipio = new Numerico("MUN",7,true);
        private readonly Numerico _valor = new Numerico("VALOR", 18, false, false, 2);
        /// <summary>
        /// Document model codes used by the first filter in EscreverMovimentos.
        /// </summary>
        public static string[] ObterMovimento1400 = {"01","04","21","22","55","65"};
        /// <summary>
        /// Transport model codes; ObterMunicipio1400 tests the same three codes to pick the origin
        /// municipality.
        /// </summary>
        public static string[] ObterMovimento1400Transporte = { "07", "57", "67" };

        public Registro1400(IFiscalStore fiscalStore):base("1400")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField<Alpha>(_codigoItem);
            AddField<Numerico>(_codigoMunicipio);
            AddField<Numerico>(_valor);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // When the flag is false nothing is written, including the ValoresAgregados lines.
            if(!_fiscalStore.Registro1400 )
                return;

            // Movements whose CodigoParticipacaoMunicipio is in this list are left out of all
            // three filters below.
            var naoConsiderarMovimentosTipo= new List<string>
            {
                Consts.DIPAM_24

            };
            EscreverMovimentos(stringBuilder,naoConsiderarMovimentosTipo);
            EscreverInformacoesValoresAgregados(stringBuilder);
        }

        private void EscreverMovimentos(IStringBuilder stringBuilder, List<string> naoConsiderarMovimentosTipo)
        {
            var ufEstabelecimento = _fiscalStore.Estabelecimento.UF;

            // Own-issued movements of the ObterMovimento1400 models that pass
            // SomenteSaidasInternas. Each must have an Estado equal to the establishment's UF,
            // ProdutorRural other than "Y", a positive ValorContabil and a non-empty
            // CodigoItemValorAgregado.
            var saidasInternas = _fiscalStore.Movimentos
                .SomenteModelos(ObterMovimento1400)
                .SomenteSaidasInternas()
                .Where(c => c.Estado == ufEstabelecimento && 
                            c.ProdutorRural != "Y" && 
                            c.IndicadorEmitente == IndicadorEmitenteEnum.EmissaoPropria &&
                            c.ValorContabil > 0 &&
                            !string.IsNullOrEmpty(c.CodigoItemValorAgregado) &&
                            !naoConsiderarMovimentosTipo.Contains(c.CodigoParticipacaoMunicipio));
            
            // Transport documents are matched on UFOrigemIbge instead of Estado, and ProdutorRural
            // is not checked.
            var movimentosTransporte = _fiscalStore.Movimentos
                .SomenteModelos(ObterMovimento1400Transporte)
                .Where(c => c.UFOrigemIbge == ufEstabelecimento &&
                            c.IndicadorEmitente == IndicadorEmitenteEnum.EmissaoPropria &&
                            c.ValorContabil > 0 &&
                            !string.IsNullOrEmpty(c.CodigoItemValorAgregado) &&
                            !naoConsiderarMovimentosTipo.Contains(c.CodigoParticipacaoMunicipio));

            // Movements outside the transport models that have ProdutorRural "Y", with no emitter
            // check. The first filter requires ProdutorRural other than "Y", so these two sets
            // cannot share a movement.
            var demaisModelos = _fiscalStore.Movimentos
                .SomenteSemModelos(ObterMovimento1400Transporte)
                .Where(c => c.Estado == ufEstabelecimento &&
                            c.ProdutorRural == "Y" &&
                            c.ValorContabil > 0 &&
                            !string.IsNullOrEmpty(c.CodigoItemValorAgregado) &&
                            !naoConsiderarMovimentosTipo.Contains(c.CodigoParticipacaoMunicipio));

            // Groups by the pair of item code and chosen municipality; anonymous-type keys compare
            // both strings by value. Example: two model 55 movements with the same item code and
            // CodigoIbgeMunicipio, with ValorContabil 100 and 50, become one line with VALOR 150.
            var movimentoData = saidasInternas
                .Concat(movimentosTransporte)
                .Concat(demaisModelos)
                .GroupBy(c => new
                {
                    c.CodigoItemValorAgregado,
                    codigoMunicipio1400=ObterMunicipio1400(c.Model,c.CodigoIbgeMunicipio,c.MunIBGEOrigem)
                });

            foreach (var registro in movimentoData)
            {
                _codigoItem.Value = registro.Key.CodigoItemValorAgregado;
                _codigoMunicipio.Value = registro.Key.codigoMunicipio1400;
                _valor.Value = registro.Sum(c => c.ValorContabil);

                AppendLine(stringBuilder);
            }
        }

        private static string ObterMunicipio1400(string model, string codigoIbgeMunicipio, string munIBGEOrigem)
        {
            // Transport documents report the origin municipality. Any other model, null included,
            // falls through to the document's own municipality.
            if (model == "57" || model == "67" || model == "07")
                return munIBGEOrigem;

            return codigoIbgeMunicipio;

        }

        private void EscreverInformacoesValoresAgregados(IStringBuilder stringBuilder)
        {
            // Entries are written as stored, with no grouping and no merging with movement lines
            // that share the same item and municipality. IndiceParticipacao goes into COD_ITEM.
            foreach (var valoresAgregados in _fiscalStore.ValoresAgregados)
            {
                _codigoItem.Value = valoresAgregados.IndiceParticipacao;
                _codigoMunicipio.Value = valoresAgregados.Municipio;
                _valor.Value = valoresAgregados.Valor;

                AppendLine(stringBuilder);
            }
        }
    }
}
