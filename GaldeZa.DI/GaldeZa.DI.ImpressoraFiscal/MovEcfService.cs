/*
 * Recomputes tax fields on fiscal movement items. UpdateItemsByDetermination groups the items by
 * item code, looks each code up in the company, and runs a tax-code determination for it. It then
 * sets each line's tax code, CFOP, ICMS CST and values, PIS/COFINS CSTs, bases and values, and
 * presumed ICMS, or resets PIS/COFINS when no tax code is found. Codes missing from the company
 * are kept in instance state, which GetItensSemCadastroSap reads after an update on the same
 * instance. GetMovEcf queries one ECF's movements, and FillInAccountingAccountAndSaveMovEcfItem
 * copies an ECF's accounting account to all its items with one SQL UPDATE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Itens;
using Obberel.DI.B1.NotaFiscal;
using Obberel.DI.B1.SalesTaxCode;
using Obberel.DI.SqlDialects;
using GaldeZa.Tipos;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.ImpressoraFiscal.DataImport.Cat52;
using GaldeZa.DI.Impostos;
using Obberel.DI.B1.BusinessPartners;

namespace GaldeZa.DI.ImpressoraFiscal
{
    public class MovEcfService
    {
        /// <summary>
        /// CST given to PIS and COFINS when the determination supplies none or no tax code is
        /// found.
        /// </summary>
        private const string _cstIsento = "07";
        /// <summary>
        /// Cleared at the start of each update, so it reflects only the latest call; it is a plain
        /// List with no synchronisation.
        /// </summary>
        List<string> _itemSemCadastroList = new List<string>();

        /// <summary>
        /// Grouping by ItemCode means the item lookup, tax code and CFOP determination run once per
        /// distinct code, then apply to every line with that code; lines change in place and
        /// nothing is saved here.
        /// </summary>
        public void UpdateItemsByDetermination(ECF ecf, Entidade pEntidade, MovEcf pMovEcf, List<MovEcfItem> pMovEcfItemList, string pCardcode, int pUsageId)
        {
            _itemSemCadastroList.Clear();
            // One determination object is reused for all codes, and its TaxCode, Usage and
            // ItemCode hold the result of the latest GetTaxCode call.
            var taxCode = new TaxCodeDetermination(pEntidade.CompanyDb, eTransactionType.eTtSales);
            var businessPartner = B1Helper.GetBusinessPartner(pCardcode, pEntidade.CompanyDb);
            // All CAT 52 settings are loaded once per call and then searched in memory for each
            // line.
            List<Cat52Setting> cat52SettingList = DBGaldeZa.GetAll<Cat52Setting>();

            foreach (var item in pMovEcfItemList.GroupBy(c => c.ItemCode))
            {
                var itemSap = new Item(pEntidade.CompanyDb);
                // A code missing from the company gets a message, and its lines are left
                // untouched.
                if (!itemSap.GetByKey(item.Key))
                {
                    var msg = string.Format("Não encontrado item: {0} cadastrado na empresa.", item.Key);
                    _itemSemCadastroList.Add(msg);
                    continue;
                }

                // A false result sends every line of this code to ZeraValoresPisCofins.
                if (taxCode.GetTaxCode(pUsageId, pCardcode, item.Key, businessPartner.BillToDef, itemSap.DfltWH, pEntidade.BusinessPlaceId))
                {
                    // The entity's tax categories supply the IPI, PIS, COFINS and presumed-ICMS
                    // IDs; a missing category falls back to the literal on the following line,
                    // which is 0 for presumed ICMS.
                    var ipiCategory = pEntidade.CategoriaImpostos.FirstOrDefault(v => v.TipoImpostoEnum == TipoImpostoEnum.IPI);
                    var ipiCategoryId = ipiCategory?.CategoriaImpostoId ?? -4;

                    var pisCategory = pEntidade.CategoriaImpostos.FirstOrDefault(v => v.TipoImpostoEnum == TipoImpostoEnum.Pis);
                    var pisCategoryId = pisCategory?.CategoriaImpostoId ?? -8;

                    var cofinsCategory = pEntidade.CategoriaImpostos.FirstOrDefault(v => v.TipoImpostoEnum == TipoImpostoEnum.Cofins);
                    var cofinsCategoryId = cofinsCategory?.CategoriaImpostoId ?? -10;

                    var presumedIcmsCategory = pEntidade.CategoriaImpostos.FirstOrDefault(v => v.TipoImpostoEnum == TipoImpostoEnum.ICMSCreditoPresumido);
                    var presumedIcmsCategoryId = presumedIcmsCategory?.CategoriaImpostoId ?? 0;

                    // Built once per item code because the category IDs go into its constructor;
                    // the helper methods read its CST and rate properties.
                    var cfopDetermination = new CfopDetermination(pEntidade.CompanyDb, eTransactionType.eTtSales, ipiCategoryId, pisCategoryId, cofinsCategoryId, -6);

                    // When this rate is above zero it is applied to every line of the code, even
                    // when no CFOP was found.
                    decimal presumedIcmsRate = TaxAuxiliar.ObterAliquotaPorTipoDeImposto(taxCode.TaxCode, presumedIcmsCategoryId, pEntidade.CompanyDb);

                    var existCfop = cfopDetermination.GetCfop(taxCode.Usage, taxCode.TaxCode, taxCode.ItemCode);

                    foreach (MovEcfItem movEcfItem in item)
                    {
                        // Order matters here: the ICMS step can rewrite ValorIcms, which
                        // AtualizaValoresPisCofins then subtracts from the PIS/COFINS base when
                        // the ECF asks for that.
                        if (existCfop)
                        {
                            movEcfItem.CodigoImposto = taxCode.TaxCode;
                            AtualizaDadosIcmsCashOne(pMovEcf, taxCode, movEcfItem, cfopDetermination);
                            AtualizaCstCfopCat52Setting(pMovEcf, cat52SettingList, movEcfItem, itemSap);
                            AtualizaValoresPisCofins(ecf, movEcfItem, cfopDetermination);
                        }

                        if (presumedIcmsRate > 0)
                            AtualizaValoresIcmsPresumido(ecf, movEcfItem, presumedIcmsRate);
                    }
                }
                else
                {
                    // These lines keep their CFOP and ICMS data; only the tax code and PIS/COFINS
                    // are reset.
                    foreach (MovEcfItem movEcfItem in item)
                        ZeraValoresPisCofins(movEcfItem);
                }
            }
        }

        public List<string> GetItensSemCadastroSap()
        {
            return _itemSemCadastroList.Distinct().ToList();
        }

        /// <summary>
        /// CAT52 pega o CST do cadastro de material.
        /// </summary>
        /// <param name="movEcfItem"></param>
        /// <param name="itemSap"></param>
        private static void AtualizaCstCfopCat52Setting(MovEcf pMovEcf, List<Cat52Setting> cat52SettingList, MovEcfItem movEcfItem, Item itemSap)
        {
            // CAT52 pega o CST do cadastro de material.
            if (pMovEcf.EcfOrigemImportacaoEnum == EcfOrigemImportacaoEnum.Cat52 ||
                pMovEcf.EcfOrigemImportacaoEnum == EcfOrigemImportacaoEnum.CFeEcf)
            {
                // For a CST longer than two characters, replaces the first character with the
                // item's product source and keeps the next two; for example, "060" with ProductSrc
                // 1 gives "160".
                if (movEcfItem.CstIcms.Length > 2)
                    movEcfItem.CstIcms = itemSap.ProductSrc.ToString() + movEcfItem.CstIcms.Substring(1, 2);

                // The first setting whose TipoMaterial text equals MatType wins; with no match,
                // the line keeps its CFOP.
                var cat52Setting = cat52SettingList.FirstOrDefault(v => v.TipoMaterial.ToString() == itemSap.MatType);
                if (cat52Setting != null)
                    movEcfItem.Cfop = cat52Setting.Cfop;
            }
        }

        private static void AtualizaDadosIcmsCashOne(MovEcf pMovEcf, TaxCodeDetermination taxCode, MovEcfItem movEcfItem, CfopDetermination cfopCode)
        {
            // The exact complement of the origin test in AtualizaCstCfopCat52Setting, so each line
            // takes its CST and CFOP from only one of the two methods.
            if (!(pMovEcf.EcfOrigemImportacaoEnum == EcfOrigemImportacaoEnum.Cat52 || pMovEcf.EcfOrigemImportacaoEnum == EcfOrigemImportacaoEnum.CFeEcf))
            {
                movEcfItem.CodigoImposto = taxCode.TaxCode;

                // A blank determined CFOP keeps the line's current CFOP.
                movEcfItem.Cfop = string.IsNullOrWhiteSpace(cfopCode.Cfop) ? movEcfItem.Cfop : cfopCode.Cfop;

                string cst = cfopCode.CstForIcms.NoSimbols();
                // Substitution lines, and a determined CST of "060", keep their existing CstIcms
                // and ICMS values.
                if (!movEcfItem.Substituicao && cst != "060")
                {
                    movEcfItem.CstIcms = cst;
                    // For "000" with a discount, base and value come from PrecoItem, before the
                    // discount; for example, 100.00 at 18 gives 18.00.
                    if (movEcfItem.CstIcms == "000" & movEcfItem.ValorDesconto > 0 & movEcfItem.AliqIcms > 0)
                    {
                        movEcfItem.BaseIcms = movEcfItem.PrecoItem;
                        movEcfItem.ValorIcms = Math.Round((movEcfItem.PrecoItem * movEcfItem.AliqIcms / 100), 2);
                    }
                }
            }
        }

        /// <summary>
        /// Atualiza valores do Pis e Cofins quando preenchimento manual.
        /// </summary>
        private static void AtualizaValoresPisCofins(ECF ecf, MovEcfItem movEcfItem, CfopDetermination cfopCode)
        {
            // COFINS falls back first to the PIS CST, and only then to "07".
            movEcfItem.CstPis = cfopCode.CstForPis ?? _cstIsento;
            movEcfItem.CstCofins = cfopCode.CstForCofins ?? cfopCode.CstForPis ?? _cstIsento;

            // Net line value: for example, a price of 100 with a discount of 10 and additions of 5
            // gives 95.
            decimal _valorProduto = movEcfItem.PrecoItem - movEcfItem.ValorDesconto + movEcfItem.ValorAcrescimos;
            // Only these CSTs get a computed value; any other CST gets 0, while the base and rate
            // are still written.
            var csts = new[] { "01", "02", "03", "04", "05", "06", "99" };
            movEcfItem.AliqPis = cfopCode.RateForPis;
            movEcfItem.AliqCofins = cfopCode.RateForCofins;
            // For example, a net of 95.00 with ICMS of 17.10 gives bases of 77.90, and PIS at 1.65
            // gives 1.28535, rounded to 1.29.
            if (ecf.AbaterIcmsDaBsePisCofins)
            {
                movEcfItem.BasePis = _valorProduto - movEcfItem.ValorIcms;
                movEcfItem.BaseCofins = _valorProduto - movEcfItem.ValorIcms;
                movEcfItem.ValorPis = csts.Contains(movEcfItem.CstPis) ? Math.Round((movEcfItem.BasePis * cfopCode.RateForPis / 100), 2) : 0;
                movEcfItem.ValorCofins = csts.Contains(movEcfItem.CstCofins) ? Math.Round((movEcfItem.BaseCofins * cfopCode.RateForCofins / 100), 2) : 0;
            }
            else
            {
                movEcfItem.BasePis = _valorProduto;
                movEcfItem.BaseCofins = _valorProduto;
                // Math.Round without a mode rounds exact midpoints to even, so 0.125 becomes 0.12.
                movEcfItem.ValorPis = csts.Contains(movEcfItem.CstPis) ? Math.Round((_valorProduto * cfopCode.RateForPis / 100), 2) : 0;
                movEcfItem.ValorCofins = csts.Contains(movEcfItem.CstCofins) ? Math.Round((_valorProduto * cfopCode.RateForCofins / 100), 2) : 0;
            }

            // Flags the item as modified; nothing is written to the database here.
            movEcfItem.SetModifyState();
        }

        /// <summary>
        /// Atualiza valores do Icms Presumido.
        /// </summary>
        private static void AtualizaValoresIcmsPresumido(ECF ecf, MovEcfItem movEcfItem, decimal aliq)
        {
            // Same net value as in the PIS/COFINS helper; for example, 95.00 at a 2 percent rate
            // gives 1.90.
            decimal valorProduto = movEcfItem.PrecoItem - movEcfItem.ValorDesconto + movEcfItem.ValorAcrescimos;
            movEcfItem.BaseIcmsPresumido = valorProduto;
            movEcfItem.AliqIcmsPresumido = aliq;
            movEcfItem.ValorIcmsPresumido = Math.Round((valorProduto * movEcfItem.AliqIcmsPresumido / 100), 2);

            movEcfItem.SetModifyState();
        }

        /// <summary>
        /// Atualiza valores do Icms Presumido.
        /// </summary>
        private static void AtualizaValoresIcmsPresumido2(ECF ecf, MovEcfItem movEcfItem, decimal aliq)
        {
            movEcfItem.BaseIcmsPresumido = movEcfItem.PrecoItem;
            movEcfItem.AliqIcmsPresumido = aliq;
            movEcfItem.ValorIcmsPresumido = Math.Round(((movEcfItem.PrecoItem) * movEcfItem.AliqIcmsPresumido / 100), 2);

            movEcfItem.SetModifyState();
        }

        /// <summary>
        /// Zera os valores de pis e cofins quando a CFOP/CST não for tributada.
        /// </summary>
        /// <param name="movEcfItem"></param>
        private static void ZeraValoresPisCofins(MovEcfItem movEcfItem)
        {
            // PIS/COFINS bases and rates are left as they were.
            movEcfItem.CodigoImposto = string.Empty;
            movEcfItem.CstPis = _cstIsento;
            movEcfItem.ValorPis = 0;
            movEcfItem.CstCofins = _cstIsento;
            movEcfItem.ValorCofins = 0;

            movEcfItem.SetModifyState();
        }



        public List<MovEcf> GetMovEcf(int ecfId, DateTime? dateStart, DateTime? dateEnd)
        {
            MovEcf movEcf = DBGaldeZa.CreateObject<MovEcf>();
            var query = new TableQuery(movEcf);
            query.Where.Add(new QueryParam(movEcf.Collumns[MovEcf.FieldsName.ECF], ecfId));

            // Both bounds go into one parameter, so either one may be null when the other is
            // given.
            if (dateStart != null || dateEnd != null)
                query.Where.Add(new QueryParam(movEcf.Collumns[MovEcf.FieldsName.DataEmissao], dateStart, dateEnd));

            return movEcf.FillCollection<MovEcf>(query);
        }


        /// <summary>
        /// Atualizar os itens correspondentes ECF com a a conta contábil selecionada na ECF.
        /// </summary>
        /// <param name="contaContabilAnterior">Conta contábil da ECF sem atualização ainda.</param>
        /// <param name="ecf">Objeto da ECF.</param>
        public void FillInAccountingAccountAndSaveMovEcfItem(string contaContabilAnterior, ECF ecf)
        {
            // Enviados nulos ou vazios
            if (string.Equals((ecf.ContaContabil ?? string.Empty), (contaContabilAnterior ?? string.Empty)))
                return;
            // Nao e possivel atualizar por que a entidade nao existe ainda!
            if (ecf.ID == 0)
                return;

            // Reached only when the account actually changed (null and empty count as equal) and
            // the ECF has a nonzero ID.
            var sqlFactory = SqlDialectFactory.Generator;
            string cscItem = sqlFactory.MakeFullTableName(DBGaldeZa.DBName(), MovEcfItem.Definition.TableName);
            string cscEcf = sqlFactory.MakeFullTableName(DBGaldeZa.DBName(), MovEcf.Definition.TableName);
            // Single quotes are doubled because the account is spliced into the statement as a
            // string literal.
            string contaContabilECF = (ecf.ContaContabil ?? string.Empty).Replace("'", "''");

            // Targets every item whose MovEcfId belongs to a MovEcf of this ECF;
            // ConverterQuerySqlParaHana is applied only to the final Where fragment.
            string query = "Update " + cscItem + " " +
                "Set " + sqlFactory.SetQuote(MovEcfItem.FieldsName.ContaContabil) + " = '" + contaContabilECF + "' " +
                "Where " + sqlFactory.SetQuote(MovEcfItem.FieldsName.MovEcfId) + " In (Select " + sqlFactory.SetQuote(MovEcf.FieldsName.ID) +
                $" From {cscEcf} {string.Format("Where {0} = {1})", sqlFactory.SetQuote(MovEcf.FieldsName.ECF), ecf.ID).ConverterQuerySqlParaHana()}";
            
            // Runs outside the TableAdapter objects, so MovEcfItem instances already in memory
            // keep their old account.
            Connection.Instance.SqlServerExecute(query);
        }
    }
}
