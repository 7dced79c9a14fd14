/*
 * Turns spreadsheet rows into fiscal inventory items, then fills each item's ICMS, PIS, COFINS,
 * IPI and ICMS-ST fields from the company's tax code tables. Row reading truncates every column
 * and adds warehouse, partner and item names from lookup maps. Tax filling runs five
 * Obter/Atribuir pairs. Each Obter finds the tax code's row for one tax type, plus its authority
 * record, and returns a scratch item holding base percentages and a rate. Each Atribuir turns
 * those into amounts on the real item. ICMS can then be cut by a deferral percentage read straight
 * from the authority table.
 */
using Obberel.DI;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.SalesTaxCode;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.Dominio.Sbo.Depositos;
using GaldeZa.Dominio.Sbo.Parceiros;
using GaldeZa.Dominio.Sbo.Produtos;
using GaldeZa.Ecf.UI;
namespace GaldeZa.DI.Sped.Repositories
{
    /// <summary>
    /// Has no fields besides a constant. Every tax lookup reloads the entity and queries the
    /// database again, so instances hold no state between calls.
    /// </summary>
    public class InventarioFiscalItemRepository : IInventarioFiscalItemRepository
    {
        /// <summary>
        /// DefinirValorIcms checks this against the end of the assembled ICMS CST. A CST of "051"
        /// matches, so it also matches when a one-character product source is prefixed.
        /// </summary>
        private const string cstDiferimento = "51";

        /// <summary>
        /// Returns every stored item whose inventory id equals pId. Despite the name, the result is
        /// a list, not a single record.
        /// </summary>
        public List<InventarioFiscalItem> GetById(int pId)
        {
            return DBGaldeZa.GetAll<InventarioFiscalItem>(new KeyValuePair<string, object>(InventarioFiscalItem.FieldsName.InventarioFiscalId, pId));
        }

        /// <summary>
        /// This is an iterator, so nothing runs until the result is enumerated, including the three
        /// Resolve lookups. Enumerating it twice repeats those lookups and re-reads every row.
        /// </summary>
        public IEnumerable<InventarioFiscalItem> ObterInventarioFiscalDasLinhasExcel(string companyDb, DataRowCollection linhasExcel)
        {
            // These three maps are loaded once per enumeration and shared by all rows. Codes
            // missing from a map give an empty name instead of failing the row.
            var itens = this.Resolve<ITodosOsProdutosDoSap>().ObterMapeamentoItens(companyDb);
            var depositos = this.Resolve<ITodosOsDepositoSap>().ObterMapeamentoDepositos(companyDb);
            var parceiros = this.Resolve<ITodosOsParceirosDoSap>().ObterMapeamentoParceiros(companyDb);

            // Each row is built on a fresh item. It is yielded only if every field read and
            // conversion completes.
            foreach (DataRow linhaExcel in linhasExcel)
            {
                var retorno = false;
                var inventarioFiscalRow = new InventarioFiscalItem();

                // Any exception from reading or converting a column drops the whole row silently.
                // The output can therefore have fewer items than the spreadsheet has rows, and
                // nothing says which rows were lost.
                try
                {
                    var item = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.Item);
                    var deposito = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.Deposito);
                    // Only the first two characters are kept before symbols are stripped.
                    // ObterPropriedadePeloCodigo then needs the result to be exactly "1", "2" or
                    // "3"; anything else gives an empty Propriedade.
                    var codPropriedade = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.CodPropriedade).SubstringObterDoInicioAte(2).NoSimbols();
                    var bpCode = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.BPCode) ?? string.Empty;

                    inventarioFiscalRow.Deposito = deposito.SubstringObterDoInicioAte(50);
                    // The raw warehouse code is the lookup key, not the 50-character truncated
                    // value stored on the item. A longer code is still found in the map.
                    inventarioFiscalRow.DescDeposito = depositos.TryGetValue(deposito, out var nomeDeposito) ? nomeDeposito.SubstringObterDoInicioAte(200) : string.Empty;
                    inventarioFiscalRow.CodPropriedade = codPropriedade;
                    inventarioFiscalRow.Propriedade = ObterPropriedadePeloCodigo(codPropriedade).SubstringObterDoInicioAte(50);
                    inventarioFiscalRow.BPCode = bpCode.SubstringObterDoInicioAte(30);
                    // bpCode was already defaulted to empty when the column was null, so the map
                    // is always queried with a non-null key.
                    inventarioFiscalRow.CardName = parceiros.TryGetValue(bpCode, out var nomeParceiro) ? nomeParceiro.SubstringObterDoInicioAte(200) : string.Empty;

                    inventarioFiscalRow.CNPJ = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.CNPJ).SubstringObterDoInicioAte(200);
                    inventarioFiscalRow.CPF = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.CPF).SubstringObterDoInicioAte(20);
                    inventarioFiscalRow.SUFRAMA = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.SUFRAMA).SubstringObterDoInicioAte(60);
                    inventarioFiscalRow.IE = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.IE).SubstringObterDoInicioAte(200);
                    inventarioFiscalRow.UF = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.UF).SubstringObterDoInicioAte(2);
                    inventarioFiscalRow.PkAddres = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.PkAddres).SubstringObterDoInicioAte(400);
                    inventarioFiscalRow.Municipio = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.Municipio).SubstringObterDoInicioAte(60);
                    inventarioFiscalRow.Endereco = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.Endereco).SubstringObterDoInicioAte(60);
                    inventarioFiscalRow.Numero = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.Numero).SubstringObterDoInicioAte(50);
                    inventarioFiscalRow.Complemento = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.Complemento).SubstringObterDoInicioAte(200);
                    inventarioFiscalRow.Bairro = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.Bairro).SubstringObterDoInicioAte(60);
                    inventarioFiscalRow.Cep = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.Cep).SubstringObterDoInicioAte(50);
                    inventarioFiscalRow.Pais = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.Pais).SubstringObterDoInicioAte(50);
                    inventarioFiscalRow.CodIBGE = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.CodIBGE).SubstringObterDoInicioAte(50);

                    inventarioFiscalRow.Item = item.SubstringObterDoInicioAte(100);
                    inventarioFiscalRow.Descricao = itens.TryGetValue(item, out var descricao) ? descricao.SubstringObterDoInicioAte(200) : string.Empty;
                    inventarioFiscalRow.Ncm = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.Ncm).SubstringObterDoInicioAte(50);
                    inventarioFiscalRow.Unidade = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.Unidade).SubstringObterDoInicioAte(50);
                    // Qtd, Custo and VlTotal are taken as given. Custo later drives the ICMS base
                    // and VlTotal drives the other taxes, and neither is checked against Qtd.
                    inventarioFiscalRow.Qtd = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.Qtd);
                    inventarioFiscalRow.Custo = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.Custo);
                    inventarioFiscalRow.VlTotal = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.VlTotal);
                    inventarioFiscalRow.CodigoImposto = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.CodigoImposto).SubstringObterDoInicioAte(50);
                    inventarioFiscalRow.CstIcms = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.CstIcms).SubstringObterDoInicioAte(6);
                    inventarioFiscalRow.BaseIcms = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.BaseIcms);
                    inventarioFiscalRow.ValorIcms = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.ValorIcms);
                    inventarioFiscalRow.CstPis = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.CstPis).SubstringObterDoInicioAte(6);
                    inventarioFiscalRow.BasePis = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.BasePis);
                    inventarioFiscalRow.ValorPis = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.ValorPis);
                    inventarioFiscalRow.CstCofins = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.CstCofins).SubstringObterDoInicioAte(6);
                    inventarioFiscalRow.BaseCofins = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.BaseCofins);
                    inventarioFiscalRow.ValorCofins = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.ValorCofins);
                    inventarioFiscalRow.CstIpi = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.CstIpi).SubstringObterDoInicioAte(6);
                    inventarioFiscalRow.BaseIpi = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.BaseIpi);
                    inventarioFiscalRow.ValorIpi = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.ValorIpi);
                    inventarioFiscalRow.BaseIcmsIsentas = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.BaseIcmsIsentas);
                    inventarioFiscalRow.BaseIcmsOutras = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.BaseIcmsOutras);
                    inventarioFiscalRow.ValorIcmsSt = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.ValorIcmsSt);
                    inventarioFiscalRow.BaseIcmsSt = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.BaseIcmsSt);
                    inventarioFiscalRow.AliquotaIcms = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.AliquotaIcms);
                    inventarioFiscalRow.AliquotaPis = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.AliquotaPis);
                    inventarioFiscalRow.AliquotaCofins = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.AliquotaCofins);
                    inventarioFiscalRow.AliquotaIpi = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.AliquotaIpi);
                    inventarioFiscalRow.AliquotaIcmsSt = linhaExcel.ObterValorDecimal(InventarioFiscalItem.FieldsDescription.AliquotaIcmsSt);
                    inventarioFiscalRow.ContaContabil = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.ContaContabil).SubstringObterDoInicioAte(30);
                    inventarioFiscalRow.GrupoItens = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.GrupoItens).SubstringObterDoInicioAte(1000);
                    inventarioFiscalRow.Participante = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.Participante).SubstringObterDoInicioAte(60);
                    inventarioFiscalRow.TipoItem = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.TipoItem).SubstringObterDoInicioAte(10);
                    inventarioFiscalRow.FonteProduto = linhaExcel.ObterValorString(InventarioFiscalItem.FieldsDescription.FonteProduto).SubstringObterDoInicioAte(3);

                    // This is reached only after the last column has been read without error.
                    retorno = true;
                }
                catch (Exception)
                {
                    retorno = false;
                }

                if (retorno)
                    yield return inventarioFiscalRow;
            }
        }

        /// <summary>
        /// Maps the two-character property code to a fixed label. Unknown codes, including empty,
        /// give an empty string.
        /// </summary>
        private string ObterPropriedadePeloCodigo(string codPropriedade)
        {
            switch (codPropriedade)
            {
                case "1": 
                    return "Propried it.Sociedade";
                case "2":
                    return "Depósito de Terceiros";
                case "3":
                    return "Item de terceiros em minha propriedade";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Copies the given items into a concurrent bag through a parallel loop. The items are not
        /// changed, but their order is not kept, so callers must not rely on spreadsheet order.
        /// </summary>
        public IEnumerable<InventarioFiscalItem> ObterInventarioItensDasLinhasExcel(string companyDb, IEnumerable<InventarioFiscalItem> linhasDoExcel)
        {
            var resultado = new ConcurrentBag<InventarioFiscalItem>();
            Parallel.ForEach(linhasDoExcel, linha =>
            {
                resultado.Add(linha);
            });

            return resultado;
        }

        /// <summary>
        /// The tax code comes from the determination object's rules for usage, partner, item,
        /// warehouse and business place. If no code is found, the item is left untouched.
        /// </summary>
        public void AtualizarImpostosComDeterminacaoDeCodigo(TaxCodeDetermination taxCodeDetermination, int utilizacao, string parceiro, InventarioFiscalItem inventario, Entidade entidade)
        {
            // GetTaxCode reports success as a bool; only after true does TaxCode hold the chosen
            // code.
            var naoFoiPossivelDeterminarORegime = !taxCodeDetermination
                .GetTaxCode(utilizacao, parceiro, inventario.Item, "", inventario.Deposito, entidade.BusinessPlaceId);

            if (naoFoiPossivelDeterminarORegime)
                return;

            inventario.CodigoImposto = taxCodeDetermination.TaxCode;
            AtualizarItensDoInventario(inventario.CodigoImposto, inventario, entidade);
        }

        /// <summary>
        /// The five taxes are applied in a fixed order. A missing PIS, COFINS, IPI or ICMS-ST
        /// category on the entity throws from GetStaTypeByTipoImposto partway through. Fields set
        /// by earlier steps stay on the item, and SetModifyState is not reached.
        /// </summary>
        public void AtualizarItensDoInventario(string codigoImposto, InventarioFiscalItem inventario, Entidade entidade)
        {
            inventario.CodigoImposto = codigoImposto;
            // The ICMS lookup also returns the authority code it used. DefinirValorIcms needs it
            // to read the deferral percentage for that same authority.
            var icms = ObterIcms(codigoImposto, entidade.CompanyDb, inventario.FonteProduto, entidade.ID, out var crStaCode);
            AtribuirIcms(ref inventario, icms, crStaCode, entidade);

            var pis = ObterPis(codigoImposto, entidade.CompanyDb, entidade.ID);
            AtribuirPis(ref inventario, pis);

            var cofins = ObterCofins(codigoImposto, entidade.CompanyDb, entidade.ID);
            AtribuirCofins(ref inventario, cofins);

            var ipi = ObterIpi(codigoImposto, entidade.CompanyDb, entidade.ID);
            AtribuirIpi(ref inventario, ipi);

            var icmsSt = ObterIcmsSt(codigoImposto, entidade.CompanyDb, entidade.ID);
            AtribuirIcmsSt(ref inventario, icmsSt);

            // This runs only after every tax field has been written.
            inventario.SetModifyState();
        }

        /// <summary>   Obter icms. </summary>
        /// <param name="codigoImposto">        The codigo imposto. </param>
        /// <param name="pCompanyDb">           The company database. </param>
        /// <param name="pFonteProduto">        The fonte produto. </param>
        /// <param name="entidadeId">           Identifier for the entidade. </param>
        /// <param name="staCode">              The sta code found for the icms line. </param>
        /// <returns>   The icms. </returns>
        private InventarioFiscalItem ObterIcms(string codigoImposto, string pCompanyDb, string pFonteProduto, int entidadeId, out string staCode)
        {
            // Stays empty when no matching tax row exists. The fallback CST then does not end in
            // the deferral CST, so the empty code is never queried.
            staCode = string.Empty;

            // Both regular and deferred ICMS categories count as ICMS here. Unlike the other
            // taxes, a missing category gives an empty set instead of an exception.
            var icmsStaTypeIds = GetStaTypeIdsByTiposImpostoIcms(pCompanyDb, entidadeId,
                    TipoImpostoEnum.Icms, TipoImpostoEnum.ICMSDiferido);

            // Takes the first row of the tax code whose type is in the ICMS set, in the order the
            // query returns them. With no match, the fixed fallback below is used.
            var taxHeader = ObterLinhaDeImpostosPorSctCode(codigoImposto, entidadeId)
                .FirstOrDefault(v => icmsStaTypeIds.Contains(v.STAType));

            // The fallback zeroes base, exempt and other percentages, so AtribuirIcms writes zero
            // amounts. The CST is still prefixed with the product source.
            if (taxHeader == null)
                return new InventarioFiscalItem
                {
                    CstIcms = pFonteProduto + "40",
                    BaseIcms = 0,
                    ValorIcms = 0,
                    BaseIcmsOutras = 0,
                    BaseIcmsIsentas = 0
                };

            // This is the code that GetSalesTaxAuthorities and the deferral query both use.
            staCode = taxHeader.STACode;          

            // A tax row pointing to an authority code that has no record gets the same zeroed
            // fallback as a missing row.
            var taxAuthorities = GetSalesTaxAuthorities(taxHeader.STACode, pCompanyDb);
            if (taxAuthorities == null)
                return new InventarioFiscalItem
                {
                    CstIcms = pFonteProduto + "40",
                    BaseIcms = 0,
                    ValorIcms = 0,
                    BaseIcmsOutras = 0,
                    BaseIcmsIsentas = 0
                };

            // U_Base, U_Outros and U_Isento are carried over as percentages of cost, not amounts.
            // AtribuirIcms multiplies them by Custo / 100. The CST is the product source followed
            // by the row's suffix.
            var icms = new InventarioFiscalItem
            {
                CstIcms = pFonteProduto + taxHeader.CstSuffix,
                BaseIcms = taxAuthorities.U_Base,
                BaseIcmsOutras = taxAuthorities.U_Outros,
                BaseIcmsIsentas = taxAuthorities.U_Isento,
                AliquotaIcms = taxAuthorities.Rate
            };

            return icms;
        }


        /// <summary>
        /// PIS follows the ICMS pattern, but the category must exist or GetStaTypeByTipoImposto
        /// throws. The CST is the row suffix with no source prefix, and the fallback uses a fixed
        /// CST with zero base.
        /// </summary>
        private InventarioFiscalItem ObterPis(string codigoImposto, string pCompanyDb, int entidadeId)
        {
            var taxTypePis = GetStaTypeByTipoImposto(pCompanyDb, TipoImpostoEnum.Pis, entidadeId);

            // If no authority type matched the category, taxTypePis is null and reading Id throws
            // inside the predicate.
            var taxHeader = ObterLinhaDeImpostosPorSctCode(codigoImposto, entidadeId).FirstOrDefault(v => v.STAType == taxTypePis.Id);
            if (taxHeader == null)
                return new InventarioFiscalItem
                {
                    CstPis = "07",
                    BasePis = 0,
                    ValorPis = 0
                };

            // Same as the missing-row case: the fixed CST with zero base and value.
            var taxAuthorities = GetSalesTaxAuthorities(taxHeader.STACode, pCompanyDb);
            if (taxAuthorities == null)
                return new InventarioFiscalItem
                {
                    CstPis = "07",
                    BasePis = 0,
                    ValorPis = 0
                };

            // Only the base percentage and rate are carried. AtribuirPis computes the value, so
            // ValorPis here is left unset.
            var pis = new InventarioFiscalItem
            {
                CstPis = taxHeader.CstSuffix,
                BasePis = taxAuthorities.U_Base,
                AliquotaPis = taxAuthorities.Rate
            };

            return pis;
        }

        /// <summary>
        /// Same steps as ObterPis, for the COFINS category, with its own fixed fallback CST.
        /// </summary>
        private InventarioFiscalItem ObterCofins(string codigoImposto, string pCompanyDb, int entidadeId)
        {
            var taxTypeCofins = GetStaTypeByTipoImposto(pCompanyDb, TipoImpostoEnum.Cofins, entidadeId);

            var taxHeader = ObterLinhaDeImpostosPorSctCode(codigoImposto, entidadeId).FirstOrDefault(v => v.STAType == taxTypeCofins.Id);
            if (taxHeader == null)
                return new InventarioFiscalItem
                {
                    CstCofins = "07",
                    BaseCofins = 0,
                    ValorCofins = 0
                };

            var taxAuthorities = GetSalesTaxAuthorities(taxHeader.STACode, pCompanyDb);
            if (taxAuthorities == null)
                return new InventarioFiscalItem
                {
                    CstCofins = "07",
                    BaseCofins = 0,
                    ValorCofins = 0
                };

            var cofins = new InventarioFiscalItem
            {
                CstCofins = taxHeader.CstSuffix,
                BaseCofins = taxAuthorities.U_Base,
                AliquotaCofins = taxAuthorities.Rate
            };

            return cofins;
        }

        /// <summary>
        /// Same steps as ObterPis, for the IPI category, with a different fixed fallback CST.
        /// </summary>
        private InventarioFiscalItem ObterIpi(string codigoImposto, string pCompanyDb, int entidadeId)
        {
            var taxTypeIpi = GetStaTypeByTipoImposto(pCompanyDb, TipoImpostoEnum.IPI, entidadeId);

            var taxHeader = ObterLinhaDeImpostosPorSctCode(codigoImposto, entidadeId).FirstOrDefault(v => v.STAType == taxTypeIpi.Id);
            if (taxHeader == null)
                return new InventarioFiscalItem
                {
                    CstIpi = "02",
                    BaseIpi = 0,
                    ValorIpi = 0
                };

            var taxAuthorities = GetSalesTaxAuthorities(taxHeader.STACode, pCompanyDb);
            if (taxAuthorities == null)
                return new InventarioFiscalItem
                {
                    CstIpi = "02",
                    BaseIpi = 0,
                    ValorIpi = 0
                };

            var ipi = new InventarioFiscalItem
            {
                CstIpi = taxHeader.CstSuffix,
                BaseIpi = taxAuthorities.U_Base,
                AliquotaIpi = taxAuthorities.Rate
            };

            return ipi;
        }

        /// <summary>
        /// Same steps for ICMS-ST. Its base percentage and rate are later applied to VlTotal by
        /// AtribuirIcmsSt.
        /// </summary>
        private InventarioFiscalItem ObterIcmsSt(string codigoImposto, string pCompanyDb, int entidadeId)
        {
            var taxTypeSt = GetStaTypeByTipoImposto(pCompanyDb, TipoImpostoEnum.IcmsSt, entidadeId);

            var taxHeader = ObterLinhaDeImpostosPorSctCode(codigoImposto, entidadeId).FirstOrDefault(v => v.STAType == taxTypeSt.Id);
            if (taxHeader == null)
                return new InventarioFiscalItem
                {
                    CstIcms = "40",
                    BaseIcmsSt = 0,
                    ValorIcmsSt = 0
                };

            var taxAuthorities = GetSalesTaxAuthorities(taxHeader.STACode, pCompanyDb);
            if (taxAuthorities == null)
                return new InventarioFiscalItem
                {
                    CstIcms = "40",
                    BaseIcmsSt = 0,
                    ValorIcmsSt = 0
                };

            var icmsSt = new InventarioFiscalItem
            {
                CstIcms = taxHeader.CstSuffix,
                BaseIcmsSt = taxAuthorities.U_Base,
                AliquotaIcmsSt = taxAuthorities.Rate
            };

            return icmsSt;
        }

        /// <summary>
        /// Reloads the entity and its tax categories from the database, then maps the category of
        /// the requested tax type to an authority type. A missing category throws; a category with
        /// no authority type returns null.
        /// </summary>
        private TaxAuthoritiesType GetStaTypeByTipoImposto(string pCompanyDb, TipoImpostoEnum tipoImpostoEnum, int entidadeId)
        {
            // Categories are read fresh each time instead of being cached, so every tax on every
            // item queries them again.
            var entidade = GetEntidadeSelecionada(entidadeId);
            entidade.CategoriaImpostos = DBGaldeZa.GetAll<EntidadeCategoriaImposto>(
                    new KeyValuePair<string, object>(EntidadeCategoriaImposto.FieldsName.EntidadeId, entidade.ID)
                );

            var imposto = entidade.CategoriaImpostos.FirstOrDefault(v => v.TipoImpostoEnum == tipoImpostoEnum);

            // This exception propagates out of AtualizarItensDoInventario; nothing in this class
            // catches it.
            if (imposto == null)
                throw new Exception("Imposto Não Cadastrado");

            // When several authority types share the category id, only the first is used. The ICMS
            // variant below keeps all of them.
            var taxType = B1Helper.GetAll<TaxAuthoritiesType>(pCompanyDb,
                   new KeyValuePair<string, object>(TaxAuthoritiesType.FieldsName.NfTaxId, imposto.CategoriaImpostoId))
                   .FirstOrDefault();
            return taxType;
        }

        /// <summary> 
        /// Obtém os ids de  STA type que mapeiam para os tipos de imposto ICMS (<see cref="TipoImpostoEnum.Icms"/> e 
        /// <see cref="TipoImpostoEnum.ICMSDiferido"/>) na entidade informada. Se nenhuma categoria mapear
        /// o tipo esperado, ignora sem lançar exceção.
        /// </summary> 
        private HashSet<int> GetStaTypeIdsByTiposImpostoIcms(string pCompanyDb, int entidadeId, params TipoImpostoEnum[] tiposImposto)
        {
            // Reloads the entity and its categories just as GetStaTypeByTipoImposto does, but
            // collects ids instead of throwing.
            var entidade = GetEntidadeSelecionada(entidadeId);
            entidade.CategoriaImpostos = DBGaldeZa.GetAll<EntidadeCategoriaImposto>(
                    new KeyValuePair<string, object>(EntidadeCategoriaImposto.FieldsName.EntidadeId, entidade.ID)
                );

            // A set, so the same authority type reached through both ICMS kinds is counted once.
            var ids = new HashSet<int>();
            foreach (var tipo in tiposImposto)
            {
                var imposto = entidade.CategoriaImpostos.FirstOrDefault(v => v.TipoImpostoEnum == tipo);
                if (imposto == null)
                    continue;

                // Every authority type linked to the category is added, not just the first, so any
                // of them can match a tax row in ObterIcms.
                var taxTypes = B1Helper.GetAll<TaxAuthoritiesType>(pCompanyDb,
                        new KeyValuePair<string, object>(TaxAuthoritiesType.FieldsName.NfTaxId, imposto.CategoriaImpostoId));

                foreach (var taxType in taxTypes)
                {
                    ids.Add(taxType.Id);
                }
            }
            return ids;
        }

        /// <summary>
        /// Returns all rows of the given tax code, one per tax type it carries. The callers pick
        /// the row whose type matches.
        /// </summary>
        private IEnumerable<SalesTaxCodesRows> ObterLinhaDeImpostosPorSctCode(string codigoImposto, int entidadeId)
        {
            // The company database comes from the stored entity record, not from the pCompanyDb
            // the callers pass along.
            var taxHeaderTableAdapter = new SalesTaxCodesRows(GetEntidadeSelecionada(entidadeId).CompanyDb);
            var taxHeaderQuery = new TableQuery(taxHeaderTableAdapter, false);
            // Exact match on the tax code column; an empty or unknown code gives an empty
            // sequence.
            taxHeaderQuery.Where.Add(new QueryParam(taxHeaderTableAdapter.Collumns[SalesTaxCodesRows.FieldsName.STCCode], codigoImposto));
            return taxHeaderTableAdapter.FillCollection<SalesTaxCodesRows>(taxHeaderQuery);
        }

        /// <summary>
        /// Returns the authority record with the given code, or null when there is none. If several
        /// match, only the first is used.
        /// </summary>
        private SalesTaxAuthorities GetSalesTaxAuthorities(string pStaCode, string pCompanyDb)
        {
            var ost = new SalesTaxAuthorities(pCompanyDb);
            var tableQuery = new TableQuery(ost, false);
            tableQuery.Where.Add(new QueryParam(ost.Collumns[SalesTaxAuthorities.FieldsName.Code], pStaCode));
            return ost.FillCollection<SalesTaxAuthorities>(tableQuery).FirstOrDefault();
        }

        /// <summary>
        /// Loads the entity by key each time it is called; no result is kept between calls.
        /// </summary>
        private Entidade GetEntidadeSelecionada(int entidadeId)
        {
            return DBGaldeZa.GetByKey<Entidade>(entidadeId);
        }

        /// <summary>
        /// Reads one numeric column of the authority row as a percentage. A null column gives 0
        /// through IFNULL/ISNULL.
        /// </summary>
        private decimal ObterPorcetualDeDiferimentoDoIcms(string staCode, string companyDb, string campo)
        {
            // Single quotes are doubled so the code stays inside the quoted literal of the query
            // below. The column name is inserted as given.
            var staCodeSeguro = staCode?.Replace("'", "''");
            string query;
            // The two branches build the same query in two dialects: quoted identifiers with
            // IFNULL, or bracketed names with ISNULL and NOLOCK.
            if (Connection.Instance.IsHana)
                query = $@"SELECT IFNULL(T0.""{campo}"", 0) FROM ""{companyDb}"".""OSTA"" T0 WHERE T0.""Code"" = '{staCodeSeguro}'";
            else
                query = $"SELECT ISNULL(T0.{campo}, 0) FROM [{companyDb}]..[OSTA] T0 WITH (NOLOCK) WHERE T0.[Code] = '{staCodeSeguro}'";

            // One scalar is read. The query runs against the company database named in companyDb.
            var percentual = Connection.Instance.SqlExecuteScalar<decimal>(query);
            return percentual;
        }


        /// <summary>
        /// ICMS amounts are computed from Custo, while PIS, COFINS, IPI and ICMS-ST use VlTotal.
        /// Example: Custo 1000 with base 60 gives BaseIcms 600.
        /// </summary>
        private void AtribuirIcms(ref InventarioFiscalItem inventario, InventarioFiscalItem icms, string staCode, Entidade entidade)
        {
            inventario.CstIcms = icms.CstIcms;
            // This must come before DefinirValorIcms, which computes the value from the new
            // BaseIcms.
            inventario.BaseIcms = inventario.Custo * icms.BaseIcms / 100;
            inventario.ValorIcms = DefinirValorIcms(inventario.BaseIcms, icms, staCode, entidade);
            // Other and exempt bases are also percentages of cost. For example, 40 on a cost of
            // 1000 gives 400.
            inventario.BaseIcmsOutras = icms.BaseIcmsOutras * inventario.Custo / 100;
            inventario.BaseIcmsIsentas = icms.BaseIcmsIsentas * inventario.Custo / 100;
            inventario.AliquotaIcms = icms.AliquotaIcms;
        }

        /// <summary>
        /// Example: VlTotal 2000, base 100 and rate 1.65 give BasePis 2000 and ValorPis 33. Unlike
        /// ICMS, the result is not rounded.
        /// </summary>
        private void AtribuirPis(ref InventarioFiscalItem inventario, InventarioFiscalItem pis)
        {
            inventario.CstPis = pis.CstPis;
            // The base must be set before the value line, which reads it back.
            inventario.BasePis = inventario.VlTotal * pis.BasePis / 100;
            inventario.ValorPis = inventario.BasePis * pis.AliquotaPis / 100;
            inventario.AliquotaPis = pis.AliquotaPis;
        }

        private void AtribuirCofins(ref InventarioFiscalItem inventario, InventarioFiscalItem cofins)
        {
            inventario.CstCofins = cofins.CstCofins;
            inventario.BaseCofins = inventario.VlTotal * cofins.BaseCofins / 100;
            inventario.ValorCofins = inventario.BaseCofins * cofins.AliquotaCofins / 100;
            inventario.AliquotaCofins = cofins.AliquotaCofins;
        }

        private void AtribuirIpi(ref InventarioFiscalItem inventario, InventarioFiscalItem ipi)
        {
            inventario.CstIpi = ipi.CstIpi;
            inventario.BaseIpi = inventario.VlTotal * ipi.BaseIpi / 100;
            inventario.ValorIpi = inventario.BaseIpi * ipi.AliquotaIpi / 100;
            inventario.AliquotaIpi = ipi.AliquotaIpi;
        }

        /// <summary>
        /// The CST carried by the ICMS-ST scratch item is not copied here; only the base, value and
        /// rate are written.
        /// </summary>
        private void AtribuirIcmsSt(ref InventarioFiscalItem inventario, InventarioFiscalItem icmsSt)
        {
            inventario.BaseIcmsSt = inventario.VlTotal * icmsSt.BaseIcmsSt / 100;
            inventario.ValorIcmsSt = inventario.BaseIcmsSt * icmsSt.AliquotaIcmsSt / 100;
            inventario.AliquotaIcmsSt = icmsSt.AliquotaIcmsSt;
        }

        /// <summary>
        /// Starts from base times rate, rounded to two places. The value is reduced only when the
        /// CST ends with the deferral CST, the entity names a deferral field, and that user field
        /// exists on the authority table.
        /// </summary>
        private decimal DefinirValorIcms(decimal valorBaseIcms, InventarioFiscalItem icms, string staCode, Entidade entidade)
        {
            // Math.Round defaults to banker's rounding. Example: base 600 and rate 18 give 108.00.
            var valorIcms = Math.Round(valorBaseIcms * icms.AliquotaIcms / 100, 2);
            var campoDiferimento = entidade.CampoValorIcmsDiferimento;

            // Items without the deferral CST, or entities without a configured field, keep the
            // full value.
            if (!icms.CstIcms.EndsWith(cstDiferimento) || string.IsNullOrEmpty(campoDiferimento))
                return valorIcms;

            string campoRemovendoPrefixo;
            string campoAdicionandoPrefixo;

            // The field may be configured with or without the "U_" prefix. For "U_X", the
            // existence check uses "X" and the query uses "U_X"; for "X", the same two names
            // result.
            if (campoDiferimento.StartsWith("U_"))
            {
                campoRemovendoPrefixo = campoDiferimento.Substring(2);
                campoAdicionandoPrefixo = campoDiferimento;
            }
            else
            {
                campoRemovendoPrefixo = campoDiferimento;
                campoAdicionandoPrefixo = "U_" + campoDiferimento;
            }

            // The existence check takes the name without the prefix, while the query column needs
            // it.
            var campoDiferimentoExiste = TaxAuxiliar.ExisteCampoDeUsuario("OSTA", campoRemovendoPrefixo, entidade.CompanyDb);

            if (!campoDiferimentoExiste)
                return valorIcms;

            // Applies the deferral percentage as a reduction. Example: 108.00 with 33.33 gives 108
            // × 0.6667 = 72.0036, which is not rounded again.
            var responseValorIcms = valorIcms * (1 - ObterPorcetualDeDiferimentoDoIcms(staCode, entidade.CompanyDb, campoAdicionandoPrefixo) / 100);
            return responseValorIcms;
        }
    }
}
