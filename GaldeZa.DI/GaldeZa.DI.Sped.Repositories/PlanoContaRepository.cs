/*
 * Reads the chart of accounts (table OACT) of the company database configured for an entity and
 * maps each row to PlanoConta. It also builds a map from plain account codes to segmented ones.
 * The SQL text differs by Connection.Instance.IsHana: quoted identifiers and TblFullName for HANA,
 * bracketed [db].. names with NOLOCK otherwise. Optional user columns are checked with
 * ExistsColumn before the query is built, and missing ones become an empty-string literal. Level-1
 * account codes are cut to their first character. FormatCode replaces AcctCode only when the
 * entity asks for segmented codes and CINF.EnbSgmnAct is 'Y'.
 */
namespace GaldeZa.DI.Sped.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Obberel.DI;
    using Obberel.DI.SqlDialects;
    using PisCofins;
    using Models;

    public class PlanoContaRepository : DataReaderRepositoryBase, IPlanoContaRepository
    {
        /// <summary>
        /// The entity provides the CompanyDb and the segmentation flag. Query maps each row with
        /// GetPlanoConta, and ToList reads every row before returning.
        /// </summary>
        public List<PlanoConta> GetAll(int estabelecimentoId)
        {
            var config = DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(estabelecimentoId, "Entidade");
            
            return Query(GetQuery(config.CompanyDb, config.ConsiderarCodigosPlanoDeContasSegmentadosECFECD), GetPlanoConta).ToList();
        }

        /// <summary>
        /// The field names read here must match the aliases produced by ObterQueryDoPlano.
        /// </summary>
        private PlanoConta GetPlanoConta(IDataReader dataRow)
        {
            var groupMask = dataRow.Field<short>("GroupMask");
            var naturezaConta = dataRow.Field<string>("NaturezaConta");

            // Postable "Y" gives an analytic account; any other value, including '', gives a
            // synthetic account. CodigoContaReferencia and CnpjEstabelecimento are always empty.
            return new PlanoConta
            {
                DataAlteracao = dataRow.Field<DateTime>("CreateDate"),
                CodigoConta = dataRow.Field<string>("AcctCode"),
                NomeConta = dataRow.Field<string>("AcctName"),
                CodigoNatureza = GetNatureza(groupMask, naturezaConta),
                IndicadorTipoConta = dataRow.Field<string>("Postable") == "Y" ? Consts.ContaContabilAnalitica : Consts.ContaContabilSintetica,
                Nivel = dataRow.Field<short>("Levels"),
                CodigoContaReferencia = string.Empty,
                CnpjEstabelecimento = string.Empty,
                NaturezaReceita = dataRow.Field<string>("NaturezaReceita"),
                RegCaixa = dataRow.Field<string>("RegCaixa")
            };
        }

        /// <summary>
        /// A non-empty NaturezaConta from the row wins; otherwise the code is derived from
        /// GroupMask. For example, an empty naturezaConta with GroupMask equal to PlanoContaReceita
        /// gives "04", and an unmatched mask gives "09". The value "03" can only come from the
        /// NaturezaConta column.
        /// </summary>
        private static string GetNatureza(short pGroupMask,string naturezaConta)
        {
           /*Metodo responsável por retornar a Natureza da Conta de acordo com o conceito da tabela ACT4*/
            if(!string.IsNullOrEmpty(naturezaConta))
            {
                return naturezaConta;
            }
            
            if (pGroupMask == Consts.PlanoContaAtivo)
            {
                return "01";
            }
            if (pGroupMask == Consts.PlanoContaPassivo)
            {
                return "02";
            }
            if (pGroupMask == Consts.PlanoContaReceita || pGroupMask == Consts.PlanoContaDespesas || pGroupMask == Consts.PlanoContaCusto)
            {
                return "04";
            }
            if (pGroupMask == Consts.PlanoContaCompensacao)
            {
                return "05";
            }

            return "09";
        }

        private static string GetQuery(string pCompanyDb, bool considerarContasSegmentadas)
        {
            // Each optional OACT column is looked up separately, so any mix of present and missing
            // columns is allowed.
            var usarCampoNaturezaReceita = Connection.Instance.ExistsColumn(pCompanyDb, "OACT", "U_TX_NAT_REC");
            var usarCampoNatAccount = Connection.Instance.ExistsColumn(pCompanyDb, "OACT", "U_TX_NatAccount");
            var usarCampoRegCaixa = Connection.Instance.ExistsColumn(pCompanyDb, "OACT", "U_TX_RegCaixa");

            // A missing column becomes the SQL literal '', so the select still returns the alias
            // and the reader finds the field. HANA quoting later relies on this exact "''" text.
            var campoNaturezaReceita = !usarCampoNaturezaReceita ? "''" : "U_TX_NAT_REC";
            var campoNatAccount = !usarCampoNatAccount ? "''" : "U_TX_NatAccount";
            var campoRegCaixa = !usarCampoRegCaixa ? "''" : "U_TX_RegCaixa";

            return string.Format(ObterQueryDoPlano(pCompanyDb, campoNaturezaReceita, campoNatAccount, campoRegCaixa, considerarContasSegmentadas), pCompanyDb);
        }

        /// <summary>
        /// Returns a SQL expression for the account code. A row at Levels 1 keeps only the first
        /// character, so "1000000" becomes "1"; other levels keep the full code. When segmentation
        /// is requested, the expression is wrapped in a CASE on CINF.EnbSgmnAct: 'Y' uses
        /// FormatCode, and NULL counts as 'N' and falls back to AcctCode. isHana selects the HANA
        /// syntax over the SQL Server one.
        /// </summary>
        private static string MontarCampoCodigoConta(string companyDb, bool considerarContasSegmentadas, bool isHana)
        {
            if (isHana)
            {
                var antigo = $"(Case When TO_CHAR({"Levels".Quote()}) = 1 Then Substring(A.{"AcctCode".Quote()}, 1, 1) else A.{"AcctCode".Quote()} End)";
                if (!considerarContasSegmentadas)
                {
                    return antigo;
                }

                var novo = $"(Case When TO_CHAR({"Levels".Quote()}) = 1 Then Substring(A.{"FormatCode".Quote()}, 1, 1) else A.{"FormatCode".Quote()} End)";

                return $@"(Case When IFNULL((Select C.{"EnbSgmnAct".Quote()} From {companyDb.TblFullName("CINF")} C),'N') = 'Y'
                                Then {novo}
                                Else {antigo} End)";
            }

            var campoContaAntigo = @"(Case When Levels=1 Then Substring(A.AcctCode,1,1) else A.AcctCode End)";
            if (!considerarContasSegmentadas)
            {
                return campoContaAntigo;
            }

            var campoContaNovo = @"(Case When Levels=1 Then Substring(A.FormatCode,1,1) else A.FormatCode End)";

            return $@"(Case When IsNull((Select EnbSgmnAct From [{companyDb}]..CINF With (NOLOCK)),'N')='Y'
                            Then {campoContaNovo}
                            Else {campoContaAntigo} End)";
        }

        private static string ObterQueryDoPlano(string companyDb, string campoDaNatureza, string campoNatAccount, string campoRegCaixa, bool considerarContasSegmentadas)
        {
            /*
             Natureza da conta:
            01 - Conta de ativo
            02 - Conta de passivo
            03 - Patrimônio líquido
            04 - Resultado
            05 - Compensação
            09 – Outras
            */


            var campoAntigo = MontarCampoCodigoConta(companyDb, considerarContasSegmentadas, true);
            // campoAntigo is built with isHana true and used in the HANA branch. campoNovo is
            // built for SQL Server and used in the other branch.
            var campoNovo = MontarCampoCodigoConta(companyDb, considerarContasSegmentadas, false);

            if (!Connection.Instance.IsHana)
            {

                // FatherNum applies the same level-1 truncation to the parent but always reads
                // AcctCode, even when segmentation is on. Rows are ordered by GroupMask, then
                // GrpLine.
                return $@"
                        Select
                             CreateDate = IsNull(A.CreateDate,'')
                            ,AcctCode=IsNull({campoNovo},'')
                            ,AcctName = IsNull(A.AcctName,'')
                            ,FatherNum=IsNull((Select (Case When Levels=1 Then Substring(AcctCode,1,1) else AcctCode End) 
                                                From [{companyDb}]..OACT  With (NOLOCK) Where AcctCode=A.FatherNum),'')
                            ,AcctName = IsNull(A.AcctName,'')
                            ,GroupMask = IsNull(A.GroupMask,'')
                            ,Postable = IsNull(A.Postable,'')
                            ,Levels = IsNull(A.Levels,'')
                            ,ActType = IsNull(A.ActType,'')
                            ,NaturezaReceita = {campoDaNatureza}
                            ,NaturezaConta = {campoNatAccount}
                            ,RegCaixa = {campoRegCaixa}
                        From [{companyDb}]..OACT A  With (NOLOCK)
                        Order by A.GroupMask,A.GrpLine";
            }
            else
            {
                // Optional fields are quoted only when they hold a real column name; the ''
                // literal is left as is. GroupMask and Levels default to 0 here.
                return $@"
                    Select
                       IFNULL(A.{"CreateDate".Quote()},'') as {"CreateDate".Quote()},
                        IFNULL({campoAntigo},'') as {"AcctCode".Quote()},
                        IFNULL(A.{"AcctName".Quote()}, '') as {"AcctName".Quote()},
                        IFNULL((Select(Case
                                            When TO_CHAR(A1.{"Levels".Quote()}) = 1 Then
                                                Substring(A1.{"AcctCode".Quote()}, 1, 1) 
        					                else 
                                            A1.{"AcctCode".Quote()}
                                          End)
                                        From {companyDb.TblFullName("OACT")} A1
                                        Where A1.{"AcctCode".Quote()} = A.{"FatherNum".Quote()}
                               )
                              ,'') as FatherNum,
                        IFNULL(A.{"AcctName".Quote()}, '') as {"AcctName".Quote()},
                        IFNULL(A.{"GroupMask".Quote()}, 0) as {"GroupMask".Quote()},
                        IFNULL(A.{"Postable".Quote()}, '') as {"Postable".Quote()},
                        IFNULL(A.{"Levels".Quote()}, 0)    as {"Levels".Quote()},
                        IFNULL(A.{"ActType".Quote()}, '')   as {"ActType".Quote()},
                        {(campoDaNatureza == "''" ? campoDaNatureza : campoDaNatureza.Quote())} as {"NaturezaReceita".Quote()},
                        {(campoNatAccount == "''" ? campoNatAccount : campoNatAccount.Quote())} as {"NaturezaConta".Quote()},
                        {(campoRegCaixa == "''" ? campoRegCaixa : campoRegCaixa.Quote())} as {"RegCaixa".Quote()}
                From  {companyDb.TblFullName("OACT")} A
                Order by A.{"GroupMask".Quote()},A.{"GrpLine".Quote()} ";
            }
        }
        /// <summary>
        /// Returns an empty dictionary when the entity does not use segmented codes. Otherwise each
        /// OACT row gives a plain-to-segmented pair. Pairs with an empty key, or whose key equals
        /// the value, are dropped; if CINF disables segmentation, both expressions agree and
        /// nothing remains. Duplicate keys, possible because level-1 codes are truncated, keep
        /// their first value, so ToDictionary sees each key only once.
        /// </summary>
        public Dictionary<string, string> ObterDeParaContaSegmentada(int estabelecimentoId)
        {
            var config = DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(estabelecimentoId, "Entidade");
            if (!config.ConsiderarCodigosPlanoDeContasSegmentadosECFECD)
            {
                return new Dictionary<string, string>();
            }

            return Query(ObterQueryDoDePara(config.CompanyDb), LerParDePara)
                .Where(par => !string.IsNullOrEmpty(par.Key) && par.Key != par.Value)
                .GroupBy(par => par.Key)
                .ToDictionary(grupo => grupo.Key, grupo => grupo.First().Value);
        }

        private static KeyValuePair<string,string> LerParDePara(IDataReader dataRow)
        {
            return new KeyValuePair<string, string>(
                dataRow.Field<string>("Origem"),
                dataRow.Field<string>("Destino")
            );
        }

        /// <summary>
        /// Origem is the unsegmented expression and Destino the segmented one. Each dialect pairs
        /// expressions built for itself.
        /// </summary>
        private static string ObterQueryDoDePara(string companyDb)
        {
            var antigo = MontarCampoCodigoConta(companyDb, false, true);
            var antigoSegmentado = MontarCampoCodigoConta(companyDb, true, true);

            var novo = MontarCampoCodigoConta(companyDb, false, false);
            var novoSegmentado = MontarCampoCodigoConta(companyDb, true, false);

            if (!Connection.Instance.IsHana)
            {

                return $@"Select Origem = {novo}, Destino = {novoSegmentado}
                     From [{companyDb}]..OACT A With (NOLOCK)";
            }
            else
            {
                return $@"Select {antigo} as {"Origem".Quote()}, {antigoSegmentado} as {"Destino".Quote()}
                     From {companyDb.TblFullName("OACT")} A";
            }
        }
    }
}
