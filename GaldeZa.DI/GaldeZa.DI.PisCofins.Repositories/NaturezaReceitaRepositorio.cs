/*
 * Works out the PIS/Cofins nature-of-revenue code for a Movimento, using the establishment, CST
 * relations and item data held by an IContribStore. GetNatureza first finds the establishment for
 * the movement's Entidade. When that establishment has ConsiderarNaturezaPorCst set, the code
 * comes from the store's CST relations, tried from the most to the least specific match. Otherwise
 * it uses the item's own code, or a CST-specific table keyed by NCM prefixes. Items is taken from
 * the store once, at construction. Two lookup methods return a complementary description by CST or
 * nature plus accounting account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedPisCofins.NaturezaDaReceita;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Repositories
{
    public class NaturezaReceitaRepositorio
    {
        /// <summary>
        /// Source of establishments and CST/nature relations; these are queried on every call, not
        /// cached.
        /// </summary>
        private readonly IContribStore _contribStore;
        /// <summary>
        /// Items registered per establishment, as the store returned them when this repository was
        /// built; GetItem searches this list, and replacing it changes what GetNatureza sees.
        /// </summary>
        public List<Item> Items;

        /// <summary>
        /// The store must have its Items ready before construction, because they are read here only
        /// once.
        /// </summary>
        public NaturezaReceitaRepositorio(IContribStore contribStore)
        {
            _contribStore = contribStore;
            Items = contribStore.Items;
        }


        /// <summary>
        /// Returns null only when no item is registered for the entity and the movement's own
        /// NatReceita is empty or not an integer. It returns 0 when a CST table finds nothing or
        /// the CST is not 02 to 09.
        /// </summary>
        public int? GetNatureza(Movimento movimento)
        {
            // ELE TEM Q RETORNAR NATUREZA, OU A NATUREZA INFORMADA OU DE DE-PARA
            {
                // An unknown Entidade is an error rather than a null result, so callers must
                // register every establishment that appears in movements.
                var estabelecimento = _contribStore.Estabelecimentos.FirstOrDefault(x => x.Codigo == movimento.Entidade) ??
                                      throw new Exception($"Não foi encontrado estabelecimento com o código [{movimento.Entidade}]");

                if (estabelecimento.ConsiderarNaturezaPorCst)
                {
                    // Candidate relations must match item, PIS CST and entity together; all later
                    // choices are made only among these.
                    var relcao = _contribStore.RelcaoCstCodNaturezas.Where(c =>
                        c.ItemCode == movimento.Item && c.CstCod == movimento.CstPis && c.EntidadeId == movimento.Entidade).ToList();

                    // With no relation, the movement's own informed nature is used, converted by
                    // To<int>.
                    if (!relcao.Any())
                        return movimento.NatReceita.To<int>();

                    // First priority is an exact match on both municipality code and CFOP. For
                    // example, with relations A (municipality "1234567", CFOP "5102") and B (no
                    // municipality, CFOP "5102"), a movement in "1234567" with CFOP "5102" gets
                    // A's code.
                    var relacaoComNaturezaUFCfop =
                        relcao.FirstOrDefault(c => c.CodigoIbgeMunicipio == movimento.CodigoIbgeMunicipio 
                                                && c.Cfop == movimento.Cfop);

                    if (relacaoComNaturezaUFCfop != null)
                        return relacaoComNaturezaUFCfop.CodigoNatureza.To<int>();

                    // Second priority is a relation for the CFOP with no municipality, acting as a
                    // CFOP-wide default. In the example above, a movement in "7654321" skips A
                    // here and takes B.
                    var relcaoCfop = relcao.FirstOrDefault(c => c.Cfop == movimento.Cfop && string.IsNullOrEmpty(c.CodigoIbgeMunicipio));

                    if (relcaoCfop != null)
                        return relcaoCfop.CodigoNatureza.To<int>();

                    // CstCod already equals CstPis for every candidate, so this picks any relation
                    // with the same CFOP even if its municipality differs from the movement's.
                    var relacaoComNaturezaCst = relcao.FirstOrDefault(c => c.Cfop == movimento.Cfop && c.CstCod == movimento.CstPis);

                    if (relacaoComNaturezaCst != null)
                        return relacaoComNaturezaCst.CodigoNatureza.To<int>();

                    // When no CFOP matches, the first relation for the item and CST wins, in the
                    // store's order.
                    var relacaoComNatureza =
                        relcao.FirstOrDefault();

                    if (relacaoComNatureza != null)
                        return relacaoComNatureza.CodigoNatureza.To<int>();

                    // Reached only if the list is non-empty and FirstOrDefault still gave null,
                    // that is, a null element came first.
                    return movimento.NatReceita.To<int>();
                }
            }
            // Reached when the establishment does not use CST relations, because the block above
            // returns on every path.
            var itemNatureza = GetItem(movimento.Entidade, movimento.Item);
            if (itemNatureza == null)
            {
                // With no registered item, only the movement's NatReceita can supply a code. For
                // example, "405" gives 405, while "" or "ABC" gives null.
                if (string.IsNullOrEmpty(movimento.NatReceita))
                    return null;

                if (int.TryParse(movimento.NatReceita, out var n))
                    return n;

                return null;
            }
            // An integer nature code stored on the item overrides every CST table below.
            if (!string.IsNullOrWhiteSpace(itemNatureza.CodigoNaturezaReceita) && int.TryParse(itemNatureza.CodigoNaturezaReceita, out var natItemCode))
                return natItemCode;

            // Writes the NoSimbols result back onto the Item object itself, so the prefix checks
            // in the CST methods see the cleaned NCM, and so does anything else holding that Item.
            itemNatureza.CodigoNcm = itemNatureza.CodigoNcm.NoSimbols();

            // CST checks are exact string comparisons, so "2" or " 02" fall through to the final
            // return 0.
            if (movimento.CstPis == "02")
            {
                return GetNaturezaParaCst02(movimento, itemNatureza);
            }

            if (movimento.CstPis == "03")
            {
                return GetNaturezaParaCst03(movimento, itemNatureza);
            }

            if (movimento.CstPis == "04")
            {
                return GetNaturezaParaCst04(movimento, itemNatureza);
            }

            if (movimento.CstPis == "05")
            {
                return GetNaturezaParaCst05(movimento, itemNatureza);
            }

            if (movimento.CstPis == "06")
            {
                return GetNaturezaParaCst06(movimento, itemNatureza);
            }

            if (movimento.CstPis == "07")
            {
                return GetNaturezaParaCst07(movimento, itemNatureza);
            }

            if (movimento.CstPis == "08")
            {
                return GetNaturezaParaCst08(movimento, itemNatureza);
            }

            if (movimento.CstPis == "09")
            {
                return GetNaturezaParaCst09(movimento, itemNatureza);
            }

            return 0;
        }

        /// <summary>
        /// An empty relation municipality works as a wildcard; otherwise it must equal the
        /// movement's municipality.
        /// </summary>
        private bool SeMunicipioInformado(string codigoIbgeMunicipio, string codigoIbgeMunicipioMovimento)
        {
            if (string.IsNullOrEmpty(codigoIbgeMunicipio))
                return true;

            return codigoIbgeMunicipioMovimento == codigoIbgeMunicipio;
        }

        /// <summary>
        /// Same wildcard rule for CFOP: an empty relation CFOP accepts any CFOP, otherwise it must
        /// be equal.
        /// </summary>
        private bool SeCfopInformado(string cfop, string cfopMov)
        {
            if (string.IsNullOrEmpty(cfop))
                return true;

            return cfopMov == cfop;
        }

        /// <summary>
        /// CST 08 always maps to the fixed code 999, whatever the item or rate.
        /// </summary>
        private int GetNaturezaParaCst08(Movimento movimento, Item item)
        {
            return 999;
        }

        /// <summary>
        /// CST 07 likewise always yields 999.
        /// </summary>
        private int GetNaturezaParaCst07(Movimento movimento, Item item)
        {
            return 999;
        }

        /// <summary>
        /// Chapter "81" and the listed four-digit headings give 405; any other NCM gives 999, never
        /// 0.
        /// </summary>
        private int GetNaturezaParaCst09(Movimento movimento, Item item)
        {
            if (item.CodigoNcm.MaxLength(2) == "81")
                return 405;

            switch (item.CodigoNcm.MaxLength(4))
            {
                case "3915":
                case "7902":
                case "4707":
                case "7001":
                case "8002":
                case "7204":
                case "7404":
                case "7503":
                case "7602":
                case "7802":
                    return 405;
                default:
                    return 999;
            }
        }

        /// <summary>
        /// Items are matched by both establishment and item code, so the same item code under
        /// another entity is not found.
        /// </summary>
        private Item GetItem(int entidade, string itemCode)
        {
            return Items.FirstOrDefault(c => c.EstabelecimentoId == entidade && c.Codigo == itemCode);
        }

        /// <summary>
        /// Tries NCM prefixes of length 2, 4, 5, 6 and then 8, and the first hit wins. For example,
        /// "07133319" fails at 2, 4 and 5, then its 6-digit prefix "071333" returns 105 before the
        /// 8-digit case is reached.
        /// </summary>
        private int GetNaturezaParaCst06(Movimento movimento, Item item)
        {
            if (item.CodigoNcm.MaxLength(2) == "31")
                return 101;

            var cod = item.CodigoNcm.MaxLength(4);
            switch (cod)
            {
                case "3808":
                    return 102;
                case "1006":
                    return 105;
                case "1001":
                    return 114;
                case "0407":
                    return 116;
                case "3306":
                case "0201":
                case "0207":
                case "0202":
                case "0203":
                case "0204":
                case "0209":
                    return 129;
                case "8802":
                    return 201;
                case "8713":
                    return 301;
                default:
                    break;
            }

            // The 5-digit prefix "90213" is tested before the 6-digit "902110", so an NCM
            // beginning with "90213" gets 303.
            if (item.CodigoNcm.MaxLength(5) == "90213")
                return 303;

            var cod2 = item.CodigoNcm.MaxLength(6);

            switch (cod2)
            {
                case "071333":
                    return 105;
                case "300230":
                    return 107;
                case "110220":
                case "110313":
                    return 108;
                case "010511":
                    return 109;
                case "051199":
                    return 118;
                case "902110":
                    return 302;
                default:
                    break;
            }
            var cod3 = item.CodigoNcm.MaxLength(8);
            switch (cod3)
            {
                case "07133319":
                case "07133329":
                case "07133399":
                    return 105;
                case "11010010":
                    return 113;
                case "19012000":
                case "19059090":
                    return 115;
                case "05111000":
                case "05119910":
                case "05119920":
                    return 118;
                case "19021100":
                case "19021900":
                case "19022000":
                case "19023000":
                    return 119;
                case "02061000":
                case "02102000":
                case "05069000":
                case "05100010":
                case "02063000":
                case "17019900":
                    return 124;
                case "04051000":
                    return 126;
                case "15171000":
                    return 127;
                case "34011190":
                    return 128;
                case "48181000":
                    return 130;
                // No prefix matched, so 0 is returned.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The order is: full 10-character codes, then fixed 8-digit codes, then code and PIS rate
        /// pairs, then the table shared with CST 02. Rates are decimals compared by value, so 1.5M
        /// equals 1.50M. For example, "22071000" at rate 1.50 misses the switch and the zero-rate
        /// checks and returns 112.
        /// </summary>
        private int GetNaturezaParaCst04(Movimento movimento, Item item)
        {
            var codeMax10 = item.CodigoNcm.MaxLength(10);
            // The same 10-character NCM gives different codes depending on AliqPis; at any other
            // rate it falls through to the 8-digit checks.
            if (codeMax10 == "2208900001" && movimento.AliqPis == 1.50M)
                return 112;

            if (codeMax10 == "2208900001" && movimento.AliqPis == 3.75M)
                return 113;

            if (codeMax10 == "2203000001")
                return 920;

            var cod3 = item.CodigoNcm.MaxLength(8);
            // These four 8-digit codes return here regardless of rate.
            switch (cod3)
            {
                case "27101159":
                    return 101;
                case "27101921":
                    return 102;
                case "27111910":
                    return 103;
                case "27101911":
                    return 104;
                default:
                    break;
            }

            // Zero-rate branches map NCMs to low group codes 1 to 4 and apply only when AliqPis is
            // exactly zero.
            if (cod3 == "22071000" && movimento.AliqPis == 0.00M)
                return 1;

            if (cod3 == "27101159" && movimento.AliqPis == 0.00M)
                return 1;

            if (cod3 == "27101921" && movimento.AliqPis == 0.00M)
                return 1;

            if (cod3 == "27111910" && movimento.AliqPis == 0.00M)
                return 1;

            if (cod3 == "84212300" && movimento.AliqPis == 0.00M)
                return 3;

            if (cod3 == "84213100" && movimento.AliqPis == 0.00M)
                return 3;

            if (cod3 == "84099116" && movimento.AliqPis == 0.00M)
                return 3;

            if (cod3 == "84099190" && movimento.AliqPis == 0.00M)
                return 3;

            if (cod3 == "84133020" && movimento.AliqPis == 0.00M)
                return 3;

            if (cod3 == "85129000" && movimento.AliqPis == 0.00M)
                return 3;

            if (cod3 == "22011000" && movimento.AliqPis == 0.00M)
                return 4;
            if (cod3 == "04039000" && movimento.AliqPis == 0.00M)
                return 4;
            if (cod3 == "22029000" && movimento.AliqPis == 0.00M)
                return 4;
            if (cod3 == "22030000" && movimento.AliqPis == 0.00M)
                return 4;
            if (cod3 == "20098000" && movimento.AliqPis == 0.00M)
                return 4;

            if (cod3 == "30022011" && movimento.AliqPis == 0M)
                return 2;

            if (cod3 == "33059000" && movimento.AliqPis == 0M)
                return 2;
            if (cod3 == "33074900" && movimento.AliqPis == 0M)
                return 2;

            if (cod3 == "33049910" && movimento.AliqPis == 0M)
                return 2;
            if (cod3 == "33049990" && movimento.AliqPis == 0M)
                return 2;
            if (cod3 == "33051000" && movimento.AliqPis == 0M)
                return 2;
            if (cod3 == "33061000" && movimento.AliqPis == 0M)
                return 2;
            if (cod3 == "33062000" && movimento.AliqPis == 0M)
                return 2;
            if (cod3 == "33071000" && movimento.AliqPis == 0M)
                return 2;
            if (cod3 == "33072010" && movimento.AliqPis == 0M)
                return 2;

            if (cod3 == "33079000" && movimento.AliqPis == 0M)
                return 2;
            if (cod3 == "96032100" && movimento.AliqPis == 0M)
                return 2;
            if (cod3 == "34012010" && movimento.AliqPis == 0M)
                return 2;
            if (cod3 == "27101141" && movimento.AliqPis == 5.07M)
                return 107;
            if (cod3 == "27101141" && movimento.AliqPis == 4.21M)
                return 108;
            if (cod3 == "38249029" && movimento.AliqPis == 6.15M)
                return 109;
            if (cod3 == "38249029" && movimento.AliqPis == 1.00M)
                return 110;
            if (cod3 == "22071000" && movimento.AliqPis == 1.50M)
                return 112;
            if (cod3 == "22071000" && movimento.AliqPis == 3.75M)
                return 113;
            if (cod3 == "22072010" && movimento.AliqPis == 1.50M)
                return 112;
            if (cod3 == "22072010" && movimento.AliqPis == 3.75M)
                return 113;

            // For "22021000", each listed rate selects its own code from 831 to 840; any other
            // rate drops to the common table.
            if (cod3 == "22021000" && movimento.AliqPis == 0.01M)
                return 831;
            if (cod3 == "22021000" && movimento.AliqPis == 0.0100M)
                return 831;
            if (cod3 == "22021000" && movimento.AliqPis == 0.0107M)
                return 832;
            if (cod3 == "22021000" && movimento.AliqPis == 0.0112M)
                return 833;
            if (cod3 == "22021000" && movimento.AliqPis == 0.0118M)
                return 834;
            if (cod3 == "22021000" && movimento.AliqPis == 0.0124M)
                return 835;
            if (cod3 == "22021000" && movimento.AliqPis == 0.0130M)
                return 836;
            if (cod3 == "22021000" && movimento.AliqPis == 0.0137M)
                return 837;
            if (cod3 == "22021000" && movimento.AliqPis == 0.0141M)
                return 838;
            if (cod3 == "22021000" && movimento.AliqPis == 0.0151M)
                return 839;
            if (cod3 == "22021000" && movimento.AliqPis == 0.0158M)
                return 840;

            // Shared fallback with CST 02; 0 from it means no match, and 0 is then returned.
            var natComum = GetNaturezaComumCst02e04(item.CodigoNcm);

            if (natComum > 0)
                return natComum;

            return 0;
        }

        /// <summary>
        /// An empty NCM returns 0 before any prefix is taken. Otherwise tobacco heading "2402"
        /// gives 101, "8711" gives 201, and the 6-digit prefix "843230" gives 301.
        /// </summary>
        public int GetNaturezaParaCst05(Movimento movimento, Item item)
        {
            if (string.IsNullOrEmpty(item.CodigoNcm))
                return 0;

            var cod3 = item.CodigoNcm.MaxLength(4);
            switch (cod3)
            {
                case "2402":
                    return 101;
                case "8711":
                    return 201;
                default:
                    break;
            }

            if (item.CodigoNcm.MaxLength(6) == "843230")
                return 301;

            return 0;

        }

        /// <summary>
        /// CST 03 has no table, so it always yields 0 for items without their own code.
        /// </summary>
        private int GetNaturezaParaCst03(Movimento movimento, Item item)
        {
            return 0;
        }

        /// <summary>
        /// Unlike CST 04, these checks compare the whole cleaned NCM with ==. An NCM with extra
        /// trailing characters skips these branches but can still match the common table, which
        /// uses prefixes.
        /// </summary>
        private int GetNaturezaParaCst02(Movimento movimento, Item item)
        {

            // The rate matters only for the code pairs that test AliqPis; the other fuel codes
            // match at any rate.
            if (item.CodigoNcm == "2208900001" && movimento.AliqPis == 1.50M)
                return 112;

            if (item.CodigoNcm == "2208900001" && movimento.AliqPis == 3.75M)
                return 113;

            if (item.CodigoNcm == "27101159")
                return 101;

            if (item.CodigoNcm == "27101921")
                return 102;

            if (item.CodigoNcm == "27111910")
                return 103;

            if (item.CodigoNcm == "27101911")
                return 104;

            if (item.CodigoNcm == "27101141" && movimento.AliqPis == 5.08M)
                return 107;

            if (item.CodigoNcm == "27101141" && movimento.AliqPis == 4.21M)
                return 108;

            if (item.CodigoNcm == "38249029" && movimento.AliqPis == 6.15M)
                return 109;

            if (item.CodigoNcm == "38249029" && movimento.AliqPis == 1.00M)
                return 110;

            if (item.CodigoNcm == "22071000" && movimento.AliqPis == 1.50M)
                return 112;

            if (item.CodigoNcm == "22071000" && movimento.AliqPis == 3.75M)
                return 113;

            if (item.CodigoNcm == "22072010" && movimento.AliqPis == 1.50M)
                return 112;

            if (item.CodigoNcm == "22072010" && movimento.AliqPis == 3.75M)
                return 113;

            var natComum = GetNaturezaComumCst02e04(item.CodigoNcm);

            if (natComum > 0)
                return natComum;

            return 0;
        }

        /// <summary>
        /// Checks 8-digit, then 7-digit, then 4-digit NCM prefixes and returns the first group code
        /// found, or 0. For example, "30029020" hits 201 at the 8-digit stage, and "30021012"
        /// reaches 201 through its 7-digit prefix "3002101".
        /// </summary>
        public int GetNaturezaComumCst02e04(string pCodigoNcm)
        {
            var cod3 = pCodigoNcm.MaxLength(8);
            switch (cod3)
            {
                case "96032100":
                case "34011190":
                case "34012010":
                    return 202;
                case "30013003":
                case "30039056":
                case "30029020":
                case "30029092":
                case "30029099":
                case "30051010":
                case "30066000":
                    return 201;
                default:
                    break;
            }

            var cod2 = pCodigoNcm.MaxLength(7);
            switch (cod2)
            {
                case "3002101":
                case "3002102":
                case "3002103":
                case "3002201":
                case "3002202":
                case "3006302":
                case "3006301":
                    return 201;
                default:
                    break;
            }
            // The broadest level: pharmaceutical headings give 201, cosmetics and soap give 202,
            // machines and vehicles give 301, and tyres give 304.
            var cod = pCodigoNcm.MaxLength(4);
            switch (cod)
            {
                case "3001":
                case "3002":
                case "3003":
                case "3004":
                    return 201;
                case "3401":
                case "3303":
                case "3304":
                case "3305":
                case "3306":
                case "3307":
                    return 202;
                case "8432":
                case "8702":
                case "8433":
                case "8703":
                case "8704":
                case "8705":
                case "8706":
                case "8429":
                    return 301;
                case "4011":
                case "4013":
                    return 304;
                default:
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Returns the complementary description of the first relation with this CST and accounting
        /// account, or null when none matches.
        /// </summary>
        public string ObterDescricaoNaturezaPorCstEConta(string cstPis, string contaContabil)
        {
            var natureza = _contribStore.RelcaoCstCodNaturezas.Where(x => x.CstCod == cstPis && x.ContaContabil == contaContabil)
                .Select(c => c.DescNaturezaComplementar);
            return natureza.FirstOrDefault<string>();
        }

        /// <summary>
        /// Same as the CST lookup, but keyed by the stored nature code string, which must match the
        /// relation's CodigoNatureza text exactly.
        /// </summary>
        public string ObterDescricaoNaturezaPorNaturezaEConta(string naturezaReceita, string contaContabil)
        {
            var natureza = _contribStore.RelcaoCstCodNaturezas.Where(x => x.CodigoNatureza == naturezaReceita && x.ContaContabil == contaContabil)
                .Select(x => x.DescNaturezaComplementar);
            return natureza.FirstOrDefault<string>();
        }
        
    }
}
