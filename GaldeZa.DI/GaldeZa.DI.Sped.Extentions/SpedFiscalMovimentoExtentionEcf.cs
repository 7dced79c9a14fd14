using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.Sped.Extentions
{
    /// <summary>
    /// Filters that pick the movements feeding registers 0150 and C170 and the model and situation
    /// lists they use.
    /// </summary>
    public static class SpedExtentionEcf
    {
        /// <summary>
        /// Cerificar a situação fo documento como 00 – Documento regular, 01 – Documento
        /// regular extemporâneo, 06 - Documento fiscal complementar, 08 – Documento fiscal emitido com base em regime especial
        /// Ao referenciar documentos de entrada:
        /// - Não destacar os modelos de documento fiscal relacionados à comunicação eletrônica
        /// - Destacar os seguintes modelos de documentos fiscal desde que destacados na extenção do campo
        /// 29 (Util quando a empresa for optante do convenio 115/03):
        /// 01 - NF;
        /// 04 - NF de produtor (Integrado Sped Inventario pecuario);
        /// 55 - NF-e
        /// 21/22 - NFST;
        /// - Destacar os demais modelos de documentos fiscais conforme orientações do Guia Prático do EFD
        /// Ao referenciar documentos de emissão, destacar os documentos desde que devidamente homologados pelo estado,
        /// eliminando os documentos de comunicação eletrônica, exceto os definidos no documento técnico de orientações do
        /// EFD
        /// Ao Referenciar documentos de entradas/emissão própria, destacar os modelos de documento fiscal desde que
        /// destacados na extenção do campo 29 (Util quando a empresa for optante do convenio 115/03:
        /// 01 - NF;
        /// 04 - NF de produtor (Integrado Sped Inventario pecuario);
        /// 55 - NF-e
        /// 62 - NFCom;
        /// </summary>
        public static IEnumerable<Movimento> SomenteReferente0150Fiscal(this IEnumerable<Movimento> movimentos, IFiscalStore fiscalStore)
        {
            // Mínimo exigido: 
            var entradasNaoComunicacao = movimentos.SomenteEntradas().SomenteModelos(ModelosRegistro0150SemComunicacao).SomenteSituacoes(SituacoesRegular);
            // Communication models on entries are kept whatever the convenio 115/03 option is.
            var entradasComunicacao = movimentos.SomenteEntradas().SomenteModelos(ModelosNotasFiscaisComunicacao).SomenteSituacoes(SituacoesRegular);
            var entradas = entradasNaoComunicacao.Concat(entradasComunicacao);

            var saidasNaoComunicacao = movimentos.SomenteSaidas().SomenteModelos(ModelosRegistro0150SemComunicacao).SomenteSituacoes(SituacoesRegular);
            List<Movimento> saidasComunicacao = new List<Movimento>();
            // Communication exits (21/22) are added only when the establishment is not optante of
            // convenio 115/03.
            if (!fiscalStore.Estabelecimento.OptanteConvenio11503Icms)
            {
                saidasComunicacao = movimentos.SomenteSaidas().SomenteModelos(ModelosNotasFiscaisComunicacaoEntradaSaida).SomenteSituacoes(SituacoesRegular).ToList();
            }
            var saidas = saidasNaoComunicacao.Concat(saidasComunicacao);

            // Entries and exits are disjoint, and the two model lists share no code, so this set
            // has no repeats.
            var mov0150AdicoanaisDocumentosMinimo = entradas.Concat(saidas);

            //Adicionais
            List<Movimento> adicionaisBlocoB = new List<Movimento>();
            if (fiscalStore.BlocoB && !fiscalStore.SpedFiscalSetting.BlocoBDecretoDF)
            {
                // Draws from fiscalStore.Movimentos, not from the movements passed in. Model 55 is
                // also in the minimum set, so a movement can appear twice.
                adicionaisBlocoB = fiscalStore.Movimentos.SomenteModelos(ModelosBlocoB).SomenteSituacoes(SituacoesRegular).ToList();
            }

            var registrosAdicionais = mov0150AdicoanaisDocumentosMinimo.Concat(adicionaisBlocoB);

            return registrosAdicionais;
        }

        public static IEnumerable<Movimento> SomenteReferenteC170(this IEnumerable<Movimento> movimentos, IFiscalStore fiscalStore)
        {
            // Materialized once because the same sequence is filtered many times below.
            var movs = movimentos as IList<Movimento> ??
                        movimentos.ToList();

            // Mínimo exigido:
            if (fiscalStore.RegistroC170)
            {
                // Early return: with C170 enabled, only regular C100 models are used.
                // Ressarcimento matches and model 59 are not added.
                return movs
                    .SomenteSituacoes(SituacoesRegular)
                    .SomenteModelos(ModelosRegistroC100);
            }

            var entradasTerceiros = movs.SomenteEntradas()
                                               .EmisaoTerceiros()
                                               .SomenteSituacoes(SituacoesRegular);

            var entradasTerceirosModelos = entradasTerceiros
                                    .SomenteModelos(ModelosC170FiscalEntradaEntradasTerceiros);

            var entradasNaoEletronicos = movs.SomenteEntradas()
                                               .EmissaoPropria()
                                               .SomenteSituacoes(SituacoesC170EEntradas);

            var entradasNaoEletronicosModelos = entradasNaoEletronicos
                                    .SomenteModelos(ModelosC170FiscalEntradaNaoEletronicos);

            var saidaTerceiros = movs.SomenteSaidas()
                                               .EmisaoTerceiros()
                                               .SomenteSituacoes(SituacoesC170EEntradas);

            var saidaTerceirosModelos = saidaTerceiros
                                    .SomenteModelos(ModelosC170FiscalSaida);

            var saidaPropria = movs.SomenteSaidas()
                                               .EmissaoPropria()
                                               .SomenteSituacoes(SituacoesC170EEntradas);

            var saidaPropriaModelos = saidaPropria
                                    .SomenteModelos(ModelosC170FiscalSaidaNaoEletronicos);

            // Same convenio 115/03 rule as in the 0150 filter.
            List<Movimento> comComunicacaoEntradaSaida = new List<Movimento>();
            if (!fiscalStore.Estabelecimento.OptanteConvenio11503Icms)
            {
                comComunicacaoEntradaSaida = movs.SomenteSaidas()
                                                                .SomenteSituacoes(SituacoesC170EEntradas)
                                                                .SomenteModelos(ModelosNotasFiscaisComunicacaoParaConsiderarNoBloco0)
                                                                .ToList();
            }

            List<Movimento> c177 = new List<Movimento>();
            // C177 adds only exits of models 01/55 that carry an additional-information code.
            if (fiscalStore.RegistroC177)
            {
                // Mínimo exigido:
                c177 = movs.SomenteSaidas()
                                            .SomenteSituacoes(SituacoesC170EEntradas)
                                            .SomenteModelos(ModelosC177ComplementoItem)
                                            .SomenteComCodigoInfAdicional()
                                            .ToList();
            }

            // Matches on object type, entry, line and item, whatever the situation or model. It is
            // evaluated lazily against Ressarcimentos at enumeration time.
            var mov177Substituto = movs.Where(c => fiscalStore.Ressarcimentos.Any(x =>
                            x.ObjectType == c.ObjType &&
                            x.DocEntry == c.DocEntry &&
                            x.SequencialItem == c.LineNum &&
                            x.ItemCode == c.Item));

            var entradasModelos = entradasTerceirosModelos.Concat(entradasNaoEletronicosModelos);
            var saidasModelos = saidaTerceirosModelos.Concat(saidaPropriaModelos).Concat(comComunicacaoEntradaSaida);


            List<Movimento> mov59 = new List<Movimento>();
            // Model 59 exits are only used in profile B, and are filtered by not-cancelled rather
            // than by situation.
            if (fiscalStore.PerfilSpedFiscalEnum == PerfilSpedFiscalEnum.perfilB)
            {
                mov59 = movs.SomenteSaidas().SomenteNaoCancelados().SomenteModelos(new[] { "59" }).ToList();
            }

            var saidasModelosC177 = saidasModelos.Concat(c177);

            var mov170s = entradasModelos.Concat(saidasModelosC177);

            var movFiltrosSubstitutos = mov170s.Concat(mov59);

            // Nothing is deduplicated: a movement already selected above and also matched by a
            // ressarcimento is returned twice.
            return movFiltrosSubstitutos.Concat(mov177Substituto);
        }

        /// <summary>
        /// 00 regular, 01 extemporaneous, 06 complementary, 08 special regime.
        /// </summary>
        public static readonly string[] SituacoesRegular = { "00", "01", "06", "08" };

        /// <summary>
        /// Narrower than SituacoesRegular: only 00 and 01.
        /// </summary>
        public static readonly string[] SituacoesC170EEntradas = { "00", "01" };

        public static readonly string[] ModelosC170FiscalSaida = { "01", "1B", "04", "55" };

        public static readonly string[] ModelosC177ComplementoItem = { "01", "55" };

        public static readonly string[] ModelosC170FiscalEntradaEntradasTerceiros = { "01", "1B", "04", "55" };

        public static readonly string[] ModelosC170FiscalEntradaNaoEletronicos = { "01", "1B", "04" };

        public static readonly string[] ModelosC170FiscalSaidaNaoEletronicos = { "01", "02", "1B", "04", "07" };

        public static readonly string[] ModelosNotasFiscaisComunicacao = { "21", "22", "62" };

        /// <summary>
        /// Same codes as ModelosNotasFiscaisComunicacaoEntradaSaida, but each list is used by a
        /// different filter.
        /// </summary>
        public static readonly string[] ModelosNotasFiscaisComunicacaoParaConsiderarNoBloco0 = { "21", "22" };

        public static readonly string[] ModelosNotasFiscaisComunicacaoEntradaSaida = { "21", "22" };

        public static readonly string[] ModelosNotasFiscaisComunicacaoEntrada = { "62" };

        public static readonly string[] ModelosRegistro0150SemComunicacao = { "01", "1B", "04", "06", "66", "29", "55", "07", "08", "8B", "09", "10", "11", "57", "67", "28" };

        /// <summary>
        /// Includes 55, so Bloco B can overlap with the minimum 0150 set.
        /// </summary>
        public static readonly string[] ModelosBlocoB = { "3A", "3B", "03", "99", "55" };

        public static readonly string[] ModelosRegistroC100 = { "01", "1B", "04", "55", "65" };
    }
}
