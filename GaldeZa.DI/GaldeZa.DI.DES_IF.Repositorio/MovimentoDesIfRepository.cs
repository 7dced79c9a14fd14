/*
 * Assembles the DES-IF declaration content for one period. It loads the entity, its ISS aliquots,
 * the tax-code and other-services tables, and the chart accounts that carry both a COSIF and a
 * DES-IF code, then reduces those accounts to digit-only codes. Each ledger movement is tagged
 * with its COSIF account, DES-IF code and parent account, and movements without a code are
 * dropped. The period's register lists are then filled according to its declaration module: 0400
 * for the accounting and monthly-ISSQN modules, 0430 and 0440 for monthly ISSQN, 0410 for
 * accounting, and 0100, 0200 and 0300 for the common-information module. The account list,
 * aliquots, period and municipality flag live in instance fields that GetAllModulo sets first and
 * the private 0430 builders read afterwards, so those builders depend on it having run. The
 * remaining public methods read stored periods and registers back from the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using LinqToDB.Common;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.ChartOfAccounts;
using Obberel.DI.B1.Helpers;
using Obberel.DI.SqlDialects;
using GaldeZa.DI.DES_IF;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Helpers;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Tipos;
using GaldeZa.Ecf.UI;

namespace GaldeZa.DI.DES_IF.Repositorio
{
    /// <summary>
    /// Keeps per-call state in instance fields, so two GetAllModulo calls running at once on one
    /// instance would overwrite each other's account list, aliquots and period.
    /// </summary>
    public class MovimentoDesIfRepository : DataReaderRepositoryBase, IMovDesIfRepository
    {
                /// <summary>
                /// Split code written to Des_Mista whenever an account has no U_TX_Des_Mista of its
                /// own; used by the 0100, 0200, 0300 and 0410 registers and by every 0430 record.
                /// </summary>
                private const string CodigoPadraoDesdobramentoContaMista =  "00";
        /// <summary>
        /// Indr_Insc_Munl value in register 0400 when the entity has a municipal registration (IM).
        /// </summary>
        private const string  Indr_Insc_Munl_IM="1";
        /// <summary>
        /// Indr_Insc_Munl value in register 0400 when the entity's IM is null or empty.
        /// </summary>
        private const string Indr_Insc_Munl_CodInterno="2";
        
        /// <summary>
        /// Ctbl_Propria value in register 0400 when periodo.ContabilidadePropria is true;
        /// ContabilidadePropriaNao is written when it is false.
        /// </summary>
        private const string ContabilidadePropriaSim ="1";
        private const string ContabilidadePropriaNao = "2";

        //7	9,1000,00	DEVEDORAS – COMPENSAÇÃO – CONTAS DE RECEITAS
        private const string prefixoContaReceita ="7";

        //8	9,2000,00	CREDORAS – COMPENSAÇÃO – CONTAS DE DESPESAS
        private const string prefixoContaDespesa ="8";

        /// <summary>
        /// Compared with the entity's MunicipioCodigoIBGE; a match turns on the code remapping from
        /// _contaDesifRJAntiga to _contaDesifRJNova and the extra 0430 records for receivable
        /// accounts without movement.
        /// </summary>
        private const string _codigoIbgeRioDeJaneiro = "3304557"; 
        
        /// <summary>
        /// Whenever a DES-IF code reduces to these digits and the municipality matches, it is
        /// replaced by _contaDesifRJNova in the account list, in 0100 and in every 0430 record.
        /// </summary>
        private const string _contaDesifRJAntiga = "151019000"; 
        private const string _contaDesifRJNova = "151001000"; 

        
        /// <summary>
        /// Resolved on the first GetAllModulo call and kept for the instance's life; it supplies
        /// the ledger movements and the monthly balances.
        /// </summary>
        private IMovimentoContabilRepository  _movimentoContabilRepository ;
        /// <summary>
        /// The period handed to GetAllModulo; the register lists are attached to this object, which
        /// is also returned, and AdicionaContasSemMovimentoComPrefixo7No0430 reads
        /// ConsiderarContaCosif0430 from it.
        /// </summary>
        private DesIfPeriodo _periodoDesif;
        /// <summary>
        /// Reloaded on each GetAllModulo call and then changed in place: codes reduced to digits,
        /// parent links rewritten, monthly amounts overwritten, and accounts whose COSIF starts
        /// with "8" removed by the 0200 step.
        /// </summary>
        private List<PlanodeContas> _contasComCodigoDesIf;
        /// <summary>
        /// Set when the entity's municipality matches _codigoIbgeRioDeJaneiro; the 0430 builders
        /// read it to remap the old code and to append accounts without movement.
        /// </summary>
        private bool _gerar0430ComContasSemMovimentoComPrefixo7;
        /// <summary>
        /// ISS aliquots of the period's entity; the builders receive it as a parameter, but
        /// AdicionaContasSemMovimentoComPrefixo7No0430 reads the field directly.
        /// </summary>
        private List<DesIfAliquotaIss> _aliquotaIss;

        /// <summary>
        /// Runs a fixed sequence: load tables and accounts, normalize accounts, tag and filter
        /// movements, then the module-specific blocks. usuario and the machine name go to the
        /// balance queries, and agrupar0430 chooses between one 0430 record per movement and one
        /// per grouped account and code.
        /// </summary>
        public DesIfPeriodo GetAllModulo(DesIfPeriodo periodo, int usuario, bool agrupar0430)
        {
            // Stored before anything else because the 0430 helper reads the period from this field
            // rather than from a parameter.
            _periodoDesif = periodo;
            
            if (_movimentoContabilRepository == null)
            {
                _movimentoContabilRepository = this.Resolve<MovimentoContabilRepositorio>();
            }

            // The entity supplies the IM, address, municipality, consolidating parent and company
            // database used by every register below.
            var empresa = DBGaldeZa.GetByKey<Entidade>(periodo.EntidadeId);
            
            // Only aliquot rows of this entity are loaded; the code and other-services tables
            // below are loaded unfiltered.
            _aliquotaIss = DBGaldeZa.GetAll<DesIfAliquotaIss>(new KeyValuePair<string, object>(DesIfAliquotaIss.FieldsName.EntidadeID, periodo.EntidadeId));
            
            var listaCodigosDeTributacao = DBGaldeZa.GetAll<DesIfCodigosdeTributacao>();
            var listaOutrosProdutoseServicos = DBGaldeZa.GetAll<DesIfOutrosProdutoseServicos>();

            // Only accounts with non-null COSIF and DES-IF codes come back, sorted by COSIF and
            // then by Des_Mista.
            _contasComCodigoDesIf = ObterContasDesIf(periodo.EntidadeId);
            
            if (empresa.MunicipioCodigoIBGE == _codigoIbgeRioDeJaneiro)
            {
                // Also decides whether the 0430 builders add the "7" accounts that had no movement
                // in the period.
                _gerar0430ComContasSemMovimentoComPrefixo7 = true;
                
                // mapemanto tipo acordo para não alterar o nome da conta
                var contaRj = _contasComCodigoDesIf.Find(f => f.U_TX_CodigoDesIf.SomenteNumeros().Equals(_contaDesifRJAntiga));
                if (contaRj != null)
                {
                    // The matching account is removed and added again with the new code, so it
                    // ends up last in the list instead of in its COSIF order; only the first match
                    // is changed.
                    _contasComCodigoDesIf.Remove(contaRj);
                    contaRj.U_TX_CodigoDesIf = _contaDesifRJNova;
                    _contasComCodigoDesIf.Add(contaRj);
                    
                }

            }
            
            // Every comparison later on (FatherNum against AcctCode, AcctCode against movement
            // accounts, DES-IF codes against aliquots) relies on the digit-only codes written by
            // this loop.
            foreach (var plandoConta in _contasComCodigoDesIf)
            {
                // An account whose U_TX_Des_ContaSuperior is set and differs from its own code is
                // moved one level up under that superior account. Example: AcctCode 7101,
                // FatherNum 7100, U_TX_Des_ContaSuperior 7150 becomes Levels - 1, FatherNum 7150,
                // U_TX_Des_ContaSuperior 7100, so the old parent is kept in the superior field.
                if (!plandoConta.U_TX_Des_ContaSuperior.IsNullOrEmpty() && plandoConta.AcctCode.SomenteNumeros() != plandoConta.U_TX_Des_ContaSuperior.SomenteNumeros())
                {
                    plandoConta.Levels = plandoConta.Levels - 1;
                    var faterNum = plandoConta.FatherNum.SomenteNumeros();
                    plandoConta.FatherNum = plandoConta.U_TX_Des_ContaSuperior.SomenteNumeros();
                    plandoConta.U_TX_Des_ContaSuperior = faterNum;
                    
                    plandoConta.AcctCode = plandoConta.AcctCode.SomenteNumeros();
                    plandoConta.U_TX_ContaCOSIF = plandoConta.U_TX_ContaCOSIF.SomenteNumeros();
                    plandoConta.U_TX_CodigoDesIf = plandoConta.U_TX_CodigoDesIf.SomenteNumeros();
                    
                    
                }
                else
                {
                    // Ordinary accounts only have their codes reduced to digits;
                    // U_TX_Des_ContaSuperior keeps its stored value.
                    plandoConta.FatherNum = plandoConta.FatherNum.SomenteNumeros();
                    plandoConta.AcctCode = plandoConta.AcctCode.SomenteNumeros();
                    plandoConta.U_TX_ContaCOSIF = plandoConta.U_TX_ContaCOSIF.SomenteNumeros();
                    plandoConta.U_TX_CodigoDesIf = plandoConta.U_TX_CodigoDesIf.SomenteNumeros();
                    
                }                
            }
            
            // Movements of the entity and its consolidating parent between the period's start and
            // end dates, materialized so they can be edited and filtered in place.
            var movimentoList = _movimentoContabilRepository.GetAll(
                periodo.EntidadeId,
                empresa.MatrizConsolidadora,
                periodo.DataInicio,
                periodo.DataFim,
                "1",
                "99999999").ToList();

            // TransCode and ShortName are reused below to carry each movement's DES-IF code and
            // parent account, so both start out blank.
            movimentoList.ForEach(v=>v.TransCode=string.Empty);
            movimentoList.ForEach(v=>v.ShortName=string.Empty);
            
            
            foreach (var mov in movimentoList)
            {
                // The movement's account is reduced to digits to match the normalized AcctCode;
                // the first matching account wins.
                var  listaContasResult = _contasComCodigoDesIf.FirstOrDefault(c => c.AcctCode.Equals(mov.Account.SomenteNumeros()));

                // A movement is tagged only when its account has a COSIF code: OcrdCode5 then
                // holds the COSIF account, TransCode the DES-IF code and ShortName the parent
                // account; otherwise all three are blank.
                if (listaContasResult != null && !string.IsNullOrEmpty(listaContasResult.U_TX_ContaCOSIF))
                {
                    mov.OcrdCode5 = listaContasResult.U_TX_ContaCOSIF;
                    mov.TransCode = listaContasResult.U_TX_CodigoDesIf;
                    mov.ShortName = listaContasResult.FatherNum;
                }
                else
                {
                    mov.OcrdCode5 = string.Empty;
                    mov.TransCode = string.Empty;
                    mov.ShortName = string.Empty;
                }
            }
            
            // apaga tudo que nao tem eça codigo desif
            movimentoList.RemoveAll(m => m.TransCode.SomenteNumeros().To<int>() == 0);

            // Register 0400 describes the reporting unit and is produced for both the accounting
            // and the monthly-ISSQN modules, as a one-element list.
            if (
                periodo.ModuloDaDeclaracaoEnum == DesIfModulodaDeclaracaoEnum.DemonstrativoContabil 
                ||
                periodo.ModuloDaDeclaracaoEnum == DesIfModulodaDeclaracaoEnum.ApuracaoMensaldoISSQN
            )
            {
                var registro0400List = new List<DesIfRegistro0400>();

                var registro0400 = new DesIfRegistro0400();
                registro0400.DesIfPeriodoId = periodo.Id;
                registro0400.Cod_Depe = empresa.IM.SomenteNumeros();
                // An entity with no IM is flagged with the internal-code indicator, otherwise with
                // the municipal-registration indicator.
                registro0400.Indr_Insc_Munl = empresa.IM.IsNullOrEmpty() ? Indr_Insc_Munl_CodInterno : Indr_Insc_Munl_IM;
                // Takes six characters starting at index 8 of the digits-only CNPJ; for a 14-digit
                // CNPJ 12345678000199 this gives 000199.
                registro0400.CNPJ_Proprio = periodo.Cnpj.NoSimbols().SubstringOrEmpty(8,6);
                registro0400.Tipo_Depe = periodo.Tipo_Depe;
                registro0400.Endr_Depe = empresa.Endereco;
                // The unified CNPJ, taken the same way from CNPJ_Rep_Rclh, is filled only for the
                // monthly-ISSQN module and is empty for the accounting one.
                registro0400.CNPJ_Unif = periodo.ModuloDaDeclaracaoEnum == DesIfModulodaDeclaracaoEnum.ApuracaoMensaldoISSQN? periodo.CNPJ_Rep_Rclh.NoSimbols().SubstringOrEmpty(8,6): string.Empty;
                // The municipality's IBGE code is looked up through the entity's company database.
                registro0400.Cod_Munc = empresa.Municipio.GetCounty( empresa.CompanyDb).IbgeCode;
                registro0400.Ctbl_Propria = periodo.ContabilidadePropria ? ContabilidadePropriaSim : ContabilidadePropriaNao;
                registro0400List.Add(registro0400);
                _periodoDesif.desIfRegistro0400 = registro0400List;
            }

            // Monthly ISSQN: 0430 lines per account are built first and 0440 totals are then
            // derived from them, so 0440 reflects whatever grouping and extra accounts 0430
            // received.
            if (periodo.ModuloDaDeclaracaoEnum == DesIfModulodaDeclaracaoEnum.ApuracaoMensaldoISSQN)
            {
               
                List<DesIfRegistro0430> desIfRegistro0430List;
             
                // Grouped mode sums movements per account and code; ungrouped mode emits one 0430
                // line per movement.
                if (agrupar0430)
                {
                    // agrupadado 
                        desIfRegistro0430List = GeraRegistros0430Agrupado(
                        periodo, 
                        empresa,
                        _aliquotaIss,
                        listaCodigosDeTributacao, 
                        movimentoList);
                    
                }
                else
                {
                    //  sem agrupar
                    desIfRegistro0430List = GeraRegistros0430SemAgrupar(
                        periodo, 
                        empresa,
                        _aliquotaIss,
                        listaCodigosDeTributacao, 
                        movimentoList);
                }
                
                 // The 0430 list is attached to the period before the 0440 totals are computed
                 // from it.
                 _periodoDesif.desIfRegistro0430 = desIfRegistro0430List;
                
                
                var desIfRegistroList_0440 = new List<DesIfRegistro0440>();

                // One 0440 line per distinct pair of DES-IF code and aliquot, ordered by code; the
                // same code with two aliquots yields two lines.
                foreach (var movimentoS in desIfRegistro0430List.GroupBy(c=> new {c.Cod_Trib_DesIf, c.Aliq_ISSQN} ).OrderBy(c=> c.Key.Cod_Trib_DesIf))
                {

                    var obj_0440 = new DesIfRegistro0440();
                                    // Base = monthly credits minus monthly debits across the
                                    // group; credits 1,000.00 and debits 200.00 give 800.00.
                                    var baseCalculo = movimentoS.Sum(c => c.Valr_Cred_Mens) - movimentoS.Sum(c => c.Valr_Debt_Mens);
                                    var aliqIssqn = movimentoS.Key.Aliq_ISSQN;

                                    decimal issqnDevido = 0;
                                    decimal issqnRetido = 0;
                                    
                                    // A zero or negative aliquot produces no tax; with base 800.00
                                    // and aliquot 5 the tax is 40.00.
                                    if (aliqIssqn>0)
                                    {
                                        issqnDevido = (baseCalculo * aliqIssqn) / 100;
                                    }
                                    else
                                    {
                                        issqnDevido = 0;
                                    }
                                    
                                    // Example with base 333.33 and aliquot 2 (tax 6.6666): rounded
                                    // mode gives 6.67, any other mode truncates to 6.66.
                                    if (periodo.TipoArredondamentoEnum  == DesIfTipoArredondamentoEnum.Arredondado)
                                    {
                                        issqnDevido  =  System.Math.Round(issqnDevido,2);
                                        
                                    }
                                    else
                                    {
                                        issqnDevido  =  Math.Truncate(100*issqnDevido)/100;
                                    }

                                    decimal incetivoSubTitulo = 0;
                                    decimal incetivoFiscal= 0;
                                    decimal valorAcomp = 0;
                                    decimal issqnRetidoRelhFontes= 0;
                                    
                                    // Only these two consolidation types report the tax code in
                                    // 0440; for the others Cod_Trib_DesIf is left empty.
                                    var tiposDeConsolidacaoComCodigoDeTributacao = new List<DesIfTipoConsolidacaoEnum>
                                    {
                                        DesIfTipoConsolidacaoEnum.InstituicaoaliquotaecodigodetributacaoDESIF,
                                        DesIfTipoConsolidacaoEnum.DependenciaaliquotaecodigodetributacaoDESIF
                                    };
                                    
                                    
                                    obj_0440.DesIfPeriodoId = periodo.Id;
                                    // The last six characters of the digits-only CNPJ.
                                    obj_0440.CNPJ = periodo.Cnpj.NoSimbols().GetLast( 6 );
                                    obj_0440.Cod_Trib_DesIf = tiposDeConsolidacaoComCodigoDeTributacao.Contains(periodo.TipoConsolidacaoEnum) ? movimentoS.Key.Cod_Trib_DesIf : string.Empty;
                                    
                                                // Description of the first code-table row with the
                                                // same code; empty when none matches.
                                                obj_0440.Desc_Trib_DesIf = listaCodigosDeTributacao.Where(c=>c.Codigo == movimentoS.Key.Cod_Trib_DesIf)?.FirstOrDefault()?.Descricao?? string.Empty;
                                                
                                                
                                                
                                    // Declared revenue is the group's sum of the 0430 Rece_Decl
                                    // values.
                                    obj_0440.Rece_Decl_Cnso = movimentoS.Sum(c=>c.Rece_Decl);
                                    // Both deduction fields receive the same sum, which is 0 for
                                    // the 0430 lines built in this class.
                                    obj_0440.Dedu_Rece_Decl_Sub_Titu = movimentoS.Sum(c=>c.Dedu_Rece_decl);
                                    obj_0440.Dedu_Rece_Decl_Cnso = movimentoS.Sum(c=>c.Dedu_Rece_decl);
                                    obj_0440.Desc_Dedu = string.Empty;
                                    obj_0440.Base_Calc = baseCalculo;
                                    obj_0440.Aliq_ISSQN = aliqIssqn;
                                    obj_0440.Valr_ISSQN_Devd = issqnDevido;
                                    // Retained tax, incentives and compensation values are always
                                    // 0 here, so the amount due equals ISSQN_A_Relh below.
                                    obj_0440.Valr_ISSQN_Retd = issqnRetido;
                                    obj_0440.Inct_Fisc_Sub_Titu = incetivoSubTitulo;
                                    obj_0440.Inct_Fisc = incetivoFiscal;
                                    obj_0440.Desc_Inct_Fisc = string.Empty;
                                    obj_0440.Valr_A_Cmpn = valorAcomp;
                                    obj_0440.Cmpe_Orig_Cred = string.Empty;
                                    obj_0440.Valr_Orig_Cred = valorAcomp;
                                    obj_0440.Valr_ISSQN_Rclh = issqnRetidoRelhFontes;
                                    obj_0440.Motv_Nao_Exig = periodo.Motv_Nao_Exig == 0 ? (short) 0 : periodo.Motv_Nao_Exig;
                                    obj_0440.Proc_Motv_Nao_Exig = periodo.Proc_Motv_Nao_Exig;
                                    // The amount to collect is the due tax, already rounded or
                                    // truncated.
                                    obj_0440.ISSQN_A_Relh = issqnDevido;
                                    
                                    desIfRegistroList_0440.Add(obj_0440);
                }
                
                _periodoDesif.desIfRegistro0440 = desIfRegistroList_0440;
            }

            // Accounting module: one 0410 line per "7" account for every month of the period.
            if (periodo.ModuloDaDeclaracaoEnum == DesIfModulodaDeclaracaoEnum.DemonstrativoContabil)
            {
                var registro410List = new List<DesIfRegistro0410>();

                // One more than the month count returned by CompareDates, so that the start month
                // is included.
                var monthsCount = DateTimeInterval.CompareDates(periodo.DataInicio, periodo.DataFim).Months + 1;
            
              
                
                for (int monthPassed = 0; monthPassed < monthsCount; monthPassed++)
                {
                    // Windows start from DataInicio: starting on the 1st, step 1 runs from the 1st
                    // of the next month to the day before the 1st of the month after; starting
                    // mid-month gives windows ending on the day before the same day of the next
                    // month.
                    DateTime dtInicial = periodo.DataInicio.AddMonths(monthPassed);
                    DateTime dtFinal =  periodo.DataInicio.AddMonths(monthPassed +1).AddDays(-1);
                    
                    // Balances for the window are queried per machine and user for each month.
                    var planoContasComSaldo = _movimentoContabilRepository.ObterPlanoDeContaComSaldo( Environment.MachineName, usuario, dtInicial, dtFinal);
                    
                    // Highest account level; the roll-up below starts one level above it.
                    var maxLevel = _contasComCodigoDesIf.Max(x => x.Levels);

                    // Same list reference as the shared field, so every amount written below stays
                    // on the shared account objects and is overwritten by the next month.
                    var planContas = _contasComCodigoDesIf;

                    // First pass gives every account its own credit, debit, opening and previous
                    // balances for the window; accounts absent from the result get 0.
                    for( int index = planContas.Count-1
                         ; index >= 0 ; index-- )
                    {

                        var planoConta = planContas[ index ];

                        // obtem o valores das contas analiticas que sao enviadas no registro 0411
                        planoConta.Credit    = planoContasComSaldo.FirstOrDefault( c =>
                            c.Account.SomenteNumeros().Equals(
                                planoConta.AcctCode.SomenteNumeros()))?.Credit ?? 0;
                            
                        // Each value repeats the same digit-based lookup; the first matching
                        // balance row is used.
                        planoConta.Debit    = planoContasComSaldo.FirstOrDefault( c =>c.Account.SomenteNumeros().Equals(planoConta.AcctCode.SomenteNumeros()))?.Debit ?? 0;
                        planoConta.SaldoInicial = planoContasComSaldo.FirstOrDefault( c =>c.Account.SomenteNumeros().Equals(planoConta.AcctCode.SomenteNumeros()))?.SaldoInicial ?? 0;
                        planoConta.SldAnterior = planoContasComSaldo.FirstOrDefault( c =>c.Account.SomenteNumeros().Equals(planoConta.AcctCode.SomenteNumeros()))?.SldAnterior ?? 0;
                            
                    }
                    
                    // obtem o valores do pai recurssivamente
                    for( int levelIndex = maxLevel - 1
                         ; levelIndex >=0 ; levelIndex-- )

                    {
                        // Roll-up passes run from level maxLevel - 1 down to 0, so children are
                        // totalled before their parents and totals climb the hierarchy one level
                        // per pass.
                        for( int index = planContas.Count - 1
                             ; index >= 0 ; index-- )

                        {
                            var planoConta = planContas[ index ];

                            // An account at the current level that is the parent of at least one
                            // account has its four values replaced by the sums of its direct
                            // children. Example: children with credits 30 and 20 give the parent
                            // 50, whatever its own balance was.
                            if( planoConta.Levels == levelIndex && planContas.Any( c => c.FatherNum.Equals( planoConta.AcctCode ) ) )
                            {
                                planoConta.Credit =
                                    planContas.Where(
                                        c => c.FatherNum.Equals( planoConta.AcctCode ) )
                                              ?.Sum( x => x.Credit ) ?? 0;

                                planoConta.Debit =
                                    planContas.Where(
                                        c => c.FatherNum.Equals( planoConta.AcctCode ) )
                                              ?.Sum( x => x.Debit ) ?? 0;

                                planoConta.SaldoInicial =
                                    planContas.Where(
                                        c => c.FatherNum.Equals( planoConta.AcctCode ) )
                                              ?.Sum( x => x.SaldoInicial ) ?? 0;

                                planoConta.SldAnterior      =
                                    planContas.Where(
                                        c => c.FatherNum.Equals( planoConta.AcctCode ) )
                                              ?.Sum( x => x.SldAnterior ) ?? 0;
                            }
                        }
                    }

                    // Every account takes part in the roll-up, but only accounts whose COSIF
                    // starts with "7" produce a 0410 line.
                    foreach (var planoConta in planContas)
                    {
                        var obj = new DesIfRegistro0410();

                        if (planoConta.U_TX_ContaCOSIF.StartsWith(prefixoContaReceita))
                        {
                            // Without a split code the line uses the default "00" and the
                            // account's own code.
                            if (
                                planoConta.U_TX_Des_Mista.IsNullOrEmpty()
                            )
                            {
                                obj.Des_Mista = CodigoPadraoDesdobramentoContaMista;
                                obj.Conta = planoConta.AcctCode.SomenteNumeros() ;

                                if (planoConta.U_TX_Des_ContaSuperior.IsNullOrEmpty())
                                {
                                    // When the account has no superior-account field and its
                                    // parent code is exactly 15 characters long, no superior
                                    // account is written.
                                    obj.Conta_Supe = planoConta.FatherNum.Length == 15 ? string.Empty : planoConta.FatherNum.SomenteNumeros() ;
                                }
                                else
                                {
                                    obj.Conta_Supe = planoConta.FatherNum.SomenteNumeros() ;
                                }
                            }
                            else
                            {
                                // With a split code, the account field takes
                                // U_TX_Des_ContaSuperior and the superior field takes FatherNum,
                                // after any swap done during normalization.
                                obj.Des_Mista = planoConta.U_TX_Des_Mista;
                                obj.Conta = planoConta.U_TX_Des_ContaSuperior ;
                                obj.Conta_Supe = planoConta.FatherNum;
                            }
                                obj.DesIfPeriodoId = periodo.Id;

                                //03 TIPO_DEPE INT 2 1 2 2 REGISTRO : 0400
                                //04 CNPJ_PROPRIO STR 06 8 13 13 REGISTRO : 0400
                                //05 COD_DEPE STR 0 15 28 42 REGISTRO : 0400
                                //15 CNPJ STR 0 6 51 63 REGISTRO : 0430, 0440, 0470, 1000

                                obj.Cod_Depe = empresa.IM.SomenteNumeros();
                                // Competence is the window's start date in year-month form
                                // (four-digit year followed by two-digit month).
                                obj.Ano_mes_Cmpe = dtInicial.ToString("yyyyMM");
                                decimal        saldoInicial = planoConta.SaldoInicial;
                                        decimal creditMes = planoConta.Credit;
                                        decimal debitTotal = planoConta.Debit;
                                        // Final balance = opening + debits − credits; opening 100,
                                        // debits 50, credits 30 give 120.
                                        var saldoFinal = saldoInicial + debitTotal - creditMes;

                                        obj.Sald_Inic  = saldoInicial;
                                        obj.Valr_Cred = creditMes;
                                        obj.Valr_Debt = debitTotal;
                                        obj.Sald_Final = saldoFinal;

                                        // COSIF account reduced to digits.
                                        obj.Conta_COSIF = planoConta.U_TX_ContaCOSIF.SomenteNumeros();
                                
                                        registro410List.Add(obj);
                        }
                    }
                }

                // All months' lines end up in one list, month by month in account-list order.
                _periodoDesif.desIfRegistro0410 = registro410List;
            }

            // Common information: the 0100 register lists the account plan entries that qualify.
            if (periodo.ModuloDaDeclaracaoEnum == DesIfModulodaDeclaracaoEnum.InformacoesComunsAosMunicipios)
            {
                var registro0100List = new List<DesIfRegistro0100>();
                
                
                
                _movimentoContabilRepository.ObterPlanoDeConta(Environment.MachineName, usuario);
                

                // One 0100 line per account that passes the COSIF test below, in the order of the
                // shared list.
                foreach (var planoConta in _contasComCodigoDesIf)

                {
                    var obj = new DesIfRegistro0100();
                    
                    // The split and superior-account rules are the same as for 0410.
                    if (
                        planoConta.U_TX_Des_Mista.IsNullOrEmpty()
                    )
                    {
                        obj.Des_Mista = CodigoPadraoDesdobramentoContaMista;
                        obj.Conta = planoConta.AcctCode.SomenteNumeros() ;

                        if (planoConta.U_TX_Des_ContaSuperior.IsNullOrEmpty())
                        {
                            obj.Conta_Supe = planoConta.FatherNum.Length == 15 ? string.Empty : planoConta.FatherNum.SomenteNumeros() ;
                        }
                        else
                        {
                            obj.Conta_Supe = planoConta.FatherNum.SomenteNumeros() ;
                        }
                    }
                    else
                    {
                        obj.Des_Mista = planoConta.U_TX_Des_Mista;
                        obj.Conta = planoConta.U_TX_Des_ContaSuperior ;
                        obj.Conta_Supe = planoConta.FatherNum;
                    }
                    
                    
                    // Name and description both come from the account name with accents and
                    // symbols removed.
                    obj.Nome  = planoConta.AcctName.NoAccents().NoSimbols();
                    obj.Desc_Conta  = planoConta.AcctName.NoAccents().NoSimbols();

                    obj.Conta_COSIF = planoConta.U_TX_ContaCOSIF.NoSimbols();
                    
                    // The combined test lets through only COSIF codes starting with "7".
                    if ( (obj.Conta_COSIF.StartsWith(prefixoContaReceita) || obj.Conta_COSIF.StartsWith(prefixoContaDespesa)) && obj.Conta_COSIF.StartsWith(prefixoContaReceita) )
                    {
                        // A DES-IF code of "0" is written as empty.
                        obj.Cod_Trib_DES_IF = planoConta.U_TX_CodigoDesIf.SomenteNumeros() == "0"
                            ? string.Empty
                            : planoConta.U_TX_CodigoDesIf.SomenteNumeros();
                            
                            // For the matching municipality the old DES-IF code is replaced by the
                            // new one.
                            if (empresa.MunicipioCodigoIBGE == _codigoIbgeRioDeJaneiro)
                            {
                                
                                // Caso o movimento possua esse codigo o codigo tem que ser substituido para 151001000, pois pode ter uma conta 7 200XXXX
                                if (StringExtentions.OnlyNumbers(obj.Cod_Trib_DES_IF) == _contaDesifRJAntiga)
                                {
                                    obj.Cod_Trib_DES_IF = _contaDesifRJNova;
                                }
                            }
                        
                        registro0100List.Add( obj );
                    }

                }


                       

                // The 0100 list is attached to the period.
                _periodoDesif.desIfRegistro0100 = registro0100List;
                

            }

            // Register 0200 is built only when the period asks for it and the module is common
            // information.
            if (periodo.GerarRegistro0200 &&
                periodo.ModuloDaDeclaracaoEnum == DesIfModulodaDeclaracaoEnum.InformacoesComunsAosMunicipios)
            {
                var listRegistro0200 = new List<DesIfRegistro0200>();
                
                // Accounts whose COSIF starts with "8" are removed from the shared list itself, so
                // the 0300 step that follows no longer sees them either.
                _contasComCodigoDesIf.RemoveAll(i => i.U_TX_ContaCOSIF.StartsWith(prefixoContaDespesa));

                // One 0200 line per aliquot row that can be tied to an account by DES-IF code.
                foreach (var aliquota in _aliquotaIss)
                {
                    // The account code of the first account whose DES-IF code matches the
                    // aliquot's, in digits; empty when no account matches.
                    var codConta = _contasComCodigoDesIf
                       .FirstOrDefault(c => c.U_TX_CodigoDesIf.SomenteNumeros().Equals(aliquota.CodigoDesIfID.SomenteNumeros()))?.AcctCode.SomenteNumeros() ?? string.Empty;
                   
                   
                    
                    // Aliquots with no matching account are skipped.
                    if (!string.IsNullOrWhiteSpace(codConta))
                    {
                        var obj = new DesIfRegistro0200();

                        obj.Idto_Tari     = aliquota.CodigoTarifaBancaria.SomenteNumeros();
                        obj.Val_Tari_Unit = aliquota.Valor;
                        obj.Val_Tari_Perc = aliquota.Aliquota;
                        // An account code of "0" is written as empty.
                        obj.Sub_Titu = codConta == "0" ? string.Empty : codConta;

                        // The same lookup is repeated to read the split code; an empty value falls
                        // back to "00".
                        var mistaCosif = _contasComCodigoDesIf
                               .FirstOrDefault(c => c.U_TX_CodigoDesIf.SomenteNumeros().Equals(aliquota.CodigoDesIfID.SomenteNumeros()))?.U_TX_Des_Mista ??
                           string.Empty;

                        obj.Des_Mista = mistaCosif.IsNullOrEmpty() ? CodigoPadraoDesdobramentoContaMista : mistaCosif;
                        
                        // The validity date is copied only when the aliquot has one other than the
                        // default.
                        if (aliquota.Dat_Vige != default)
                        {
                            obj.Dat_Vige      = aliquota.Dat_Vige;    
                        }
                        
                        
                        
                        listRegistro0200.Add( obj );
                    }
                }

                _periodoDesif.desIfRegistro0200 = listRegistro0200;
            }

            // Register 0300 is built only when the period asks for it and the module is common
            // information.
            if (periodo.GerarRegistro0300 &&
                periodo.ModuloDaDeclaracaoEnum ==
                DesIfModulodaDeclaracaoEnum.InformacoesComunsAosMunicipios)
            {
                var listRegistro0300 = new List<DesIfRegistro0300>();
                //OutrosProdutoseServicos
                
                foreach (var planoConta in _contasComCodigoDesIf)
                {
                    // Only accounts whose other-products-and-services code converts to a positive
                    // number.
                    if (planoConta.U_TX_OutrosProdServDesIf.SomenteNumeros().To<int>() > 0)
                    {
                        // As in 0100, only COSIF codes starting with "7" pass.
                        if ((planoConta.U_TX_ContaCOSIF.StartsWith(prefixoContaReceita) || planoConta.U_TX_ContaCOSIF.StartsWith(prefixoContaDespesa))
                        && planoConta.U_TX_ContaCOSIF.StartsWith(prefixoContaReceita))
                        {

                            var obj = new DesIfRegistro0300();
                            obj.Idto_Serv = planoConta.U_TX_OutrosProdServDesIf.SomenteNumeros();
                            // When several table rows share the code, the last one wins.
                            var descricao = listaOutrosProdutoseServicos.LastOrDefault(v => v.Codigo == obj.Idto_Serv);

                            if (descricao != null)
                            {
                                // The description is written, cut to 254 characters, only when the
                                // row's complementary flag is "1"; when a row is found without
                                // that flag, Desc_Compl_Serv is not assigned.
                                if (descricao.DescricaoComplementar == "1")
                                {
                                    obj.Desc_Compl_Serv = descricao.Descricao.MaxLength(254);    
                                }
                            }
                            else
                            {
                                obj.Desc_Compl_Serv = string.Empty;
                            }
                            // Sub-title is the account code in digits, with the default split code
                            // when none is set.
                            obj.Sub_Titu = planoConta.AcctCode.SomenteNumeros();
                            obj.Des_Mista = planoConta.U_TX_Des_Mista.IsNullOrEmpty()? CodigoPadraoDesdobramentoContaMista : planoConta.U_TX_Des_Mista;

                            listRegistro0300.Add(obj);
                        }                        
                        
                    }
                }
                
                _periodoDesif.desIfRegistro0300 = listRegistro0300;
            }

            // Returns the same period object; only the lists of the blocks that ran were assigned.
            return _periodoDesif;
        }

        /// <summary>
        /// Builds one 0430 line per tagged movement, then, for the matching municipality, appends
        /// the "7" accounts without movement and sorts everything by sub-title.
        /// </summary>
        private List<DesIfRegistro0430> GeraRegistros0430SemAgrupar(
            DesIfPeriodo periodo, 
            Entidade empresa, 
            List<DesIfAliquotaIss> aliquotaIss, 
            List<DesIfCodigosdeTributacao> codigoDesIf, 
            List<MovimentoContabil> movimentoList )
        {
            var desIfRegistroList = new List<DesIfRegistro0430>();
            foreach (var mov in movimentoList)
            {
                // Sub_Titu is the COSIF account or the ledger account, depending on
                // ConsiderarContaCosif0430. Monthly credit counts only on "C" lines and monthly
                // debit only on "D" lines, while declared revenue is Credit − Debit; a "C" line
                // with credit 500 and debit 0 gives 500, 0 and 500.
                var desif430 = new DesIfRegistro0430
                {
                    DesIfPeriodoId = periodo.Id,
                    Cod_Depe = empresa.IM.SomenteNumeros(),
                    Sub_Titu = periodo.ConsiderarContaCosif0430 ? mov.OcrdCode5.SomenteNumeros() : mov.Account.SomenteNumeros(),
                    Des_Mista = CodigoPadraoDesdobramentoContaMista,
                    Cod_Trib_DesIf = mov.TransCode.SomenteNumeros(),
                    Desc_Trib_DesIf = codigoDesIf.Where(c => c.Codigo == mov.TransCode)?.FirstOrDefault()?.Descricao ?? string.Empty,
                    Valr_Cred_Mens = mov.DebCred == "C" ? mov.Credit : 0,
                    Valr_Debt_Mens = mov.DebCred == "D" ? mov.Debit : 0,
                    Rece_Decl =  mov.Credit - mov.Debit,
                    Dedu_Rece_decl = 0,
                    Desc_Dedu = string.Empty
                };
                
                // Deduction is 0, so the base equals the declared revenue.
                desif430.Base_Calc = desif430.Rece_Decl - desif430.Dedu_Rece_decl;
                
                // TransCode already holds digits, so it is compared with the aliquot code reduced
                // to digits; 0 when no aliquot matches.
                var  aliqIssqn = aliquotaIss.Where(c => c.CodigoDesIfID.SomenteNumeros().Equals(mov.TransCode))?.FirstOrDefault()?.Aliquota ?? 0;
                desif430.Aliq_ISSQN = aliqIssqn;
                
                desif430.Inct_Fisc = 0;
                desif430.Desc_Inct_Fisc = string.Empty;
                desif430.Valr_ISSQN_Retd = 0;
                desif430.Motv_Nao_Exig = string.Empty;
                desif430.Proc_Motv_Nao_Exig = string.Empty;
                // Ledger references are copied for tracing each line back to its movement.
                desif430.TransId = mov.TransId;
                desif430.LineID = mov.LineId;
                desif430.LineMemo = mov.LineMemo;
                desif430.Account = mov.Account;
                desif430.TaxDate = mov.TaxDate;
                
                // The old DES-IF code is replaced by the new one for the matching municipality.
                if (_gerar0430ComContasSemMovimentoComPrefixo7 && StringExtentions.OnlyNumbers(desif430.Cod_Trib_DesIf) == _contaDesifRJAntiga)
                {
                    desif430.Cod_Trib_DesIf = _contaDesifRJNova; // os movimentos foram mapeados para a conta 151001000 (antiga 151019000) 
                }
                
                desIfRegistroList.Add(desif430);
            }
            
            // inclui no registro 0430 as contas 7 sem movimento
            if (_gerar0430ComContasSemMovimentoComPrefixo7)
            {
                // Adds the accounts without movement and sorts the list in place.
                AdicionaContasSemMovimentoComPrefixo7No0430(empresa, codigoDesIf, movimentoList, desIfRegistroList);    
            }
            
            return desIfRegistroList;
        }

        /// <summary>
        /// Builds one 0430 line per group of movements, grouped by COSIF account and code, or by
        /// ledger account and code, depending on ConsiderarContaCosif0430.
        /// </summary>
        private List<DesIfRegistro0430> GeraRegistros0430Agrupado(
            DesIfPeriodo periodo, 
            Entidade empresa, 
            List<DesIfAliquotaIss> aliquotaIss, 
            List<DesIfCodigosdeTributacao> codigoDesIf, 
            List<MovimentoContabil> movimentoList )
        {
            var desIfRegistroList = new List<DesIfRegistro0430>();
            if (periodo.ConsiderarContaCosif0430)
            {
                // Groups are ordered by COSIF account; several ledger accounts sharing one COSIF
                // account and code become one line.
                foreach (var movimento in movimentoList
                .GroupBy(m => new {m.OcrdCode5, m.TransCode})
                .OrderBy(m => m.Key.OcrdCode5).ToList())
                    {
                            
                            // Unlike the ungrouped builder, credits and debits are summed without
                            // checking DebCred. Lines with credits 300 and 200 and a debit of 100
                            // give 500, 100 and declared revenue 400.
                            var desif430 = new DesIfRegistro0430
                            {
                                DesIfPeriodoId = periodo.Id,
                                Cod_Depe = empresa.IM.SomenteNumeros(),

                                Sub_Titu = movimento.Key.OcrdCode5.SomenteNumeros(),
                                Des_Mista = CodigoPadraoDesdobramentoContaMista,
                                Cod_Trib_DesIf = movimento.Key.TransCode.SomenteNumeros(),
                                Desc_Trib_DesIf = codigoDesIf.Where(c => c.Codigo == movimento.Key.TransCode)?.FirstOrDefault()?.Descricao ?? string.Empty,
                                Valr_Cred_Mens = movimento.Sum(v=>v.Credit),
                                Valr_Debt_Mens = movimento.Sum(v=>v.Debit),
                                Rece_Decl =  movimento.Sum(v=>v.Credit) - movimento.Sum(v=>v.Debit),//BaseCalculo + Dedu_Rece_Decl_Sub_Titu + Dedu_Rece_Decl_Cnso
                                Dedu_Rece_decl = 0,
                                Desc_Dedu = string.Empty
                            };
                            desif430.Base_Calc = desif430.Rece_Decl - desif430.Dedu_Rece_decl;
                              
                            // Aliquot of the first row with the same code, or 0.
                            var  aliqIssqn = aliquotaIss.Where(c => c.CodigoDesIfID.SomenteNumeros().Equals(movimento.Key.TransCode))?.FirstOrDefault()?.Aliquota ?? 0;
                            desif430.Aliq_ISSQN = aliqIssqn;
                            desif430.Inct_Fisc = 0;
                            desif430.Desc_Inct_Fisc = string.Empty;
                            desif430.Valr_ISSQN_Retd = 0;
                            desif430.Motv_Nao_Exig = string.Empty;
                            desif430.Proc_Motv_Nao_Exig = string.Empty;
                            // Each Max is taken separately, so TransId, LineID, LineMemo, Account
                            // and TaxDate may come from different movements of the group.
                            desif430.TransId = movimento.Max(v=>v.TransId);
                            desif430.LineID = movimento.Max(v=>v.LineId);
                            desif430.LineMemo = movimento.Max(v=>v.LineMemo);
                            desif430.Account = movimento.Max(v=>v.Account);
                            desif430.TaxDate = movimento.Max(v=>v.TaxDate);
                            
                            // The old DES-IF code is replaced by the new one for the matching
                            // municipality.
                            if (_gerar0430ComContasSemMovimentoComPrefixo7 && StringExtentions.OnlyNumbers(desif430.Cod_Trib_DesIf) == _contaDesifRJAntiga)
                            {
                                desif430.Cod_Trib_DesIf = _contaDesifRJNova; // os movimentos foram mapeados para a conta 151001000 (antiga 151019000) 
                            }
                            
                            desIfRegistroList.Add(desif430);
                    }
                

            
            }
            else
            {
                    // Nao esta considerando a conta cosif, apenas conta do plano de contas original 
                    foreach (var movimento in movimentoList
                                 .GroupBy(m => new {m.Account, m.TransCode})
                                 .OrderBy(m => m.Key.Account).ToList())
                    {
                            
                        // Per-ledger-account variant: the same figures, ordered by account, with
                        // Account taken from the group key.
                        var desif430 = new DesIfRegistro0430
                        {
                            DesIfPeriodoId = periodo.Id,
                            Cod_Depe = empresa.IM.SomenteNumeros(),

                            Sub_Titu = movimento.Key.Account.SomenteNumeros(),
                            Des_Mista = CodigoPadraoDesdobramentoContaMista,
                            Cod_Trib_DesIf = movimento.Key.TransCode.SomenteNumeros(),
                            Desc_Trib_DesIf = codigoDesIf.Where(c => c.Codigo == movimento.Key.TransCode)?.FirstOrDefault()?.Descricao ?? string.Empty,
                            Valr_Cred_Mens = movimento.Sum(v=>v.Credit),
                            Valr_Debt_Mens = movimento.Sum(v=>v.Debit),
                            Rece_Decl =  movimento.Sum(v=>v.Credit) - movimento.Sum(v=>v.Debit),//BaseCalculo + Dedu_Rece_Decl_Sub_Titu + Dedu_Rece_Decl_Cnso
                            Dedu_Rece_decl = 0,
                            Desc_Dedu = string.Empty
                        };
                        
                        desif430.Base_Calc = desif430.Rece_Decl - desif430.Dedu_Rece_decl;
                        var  aliqIssqn = aliquotaIss.Where(c => c.CodigoDesIfID.SomenteNumeros().Equals(movimento.Key.TransCode))?.FirstOrDefault()?.Aliquota ?? 0;
                        desif430.Aliq_ISSQN = aliqIssqn;
                        desif430.Inct_Fisc = 0;
                        desif430.Desc_Inct_Fisc = string.Empty;
                        desif430.Valr_ISSQN_Retd = 0;
                        desif430.Motv_Nao_Exig = string.Empty;
                        desif430.Proc_Motv_Nao_Exig = string.Empty;
                        desif430.TransId = movimento.Max(v=>v.TransId);
                        desif430.LineID = movimento.Max(v=>v.LineId);
                        desif430.LineMemo = movimento.Max(v=>v.LineMemo);
                        desif430.Account = movimento.Key.Account;
                        desif430.TaxDate = movimento.Max(v=>v.TaxDate);
                        // The old DES-IF code is replaced by the new one for the matching
                        // municipality.
                        if (_gerar0430ComContasSemMovimentoComPrefixo7 && StringExtentions.OnlyNumbers(desif430.Cod_Trib_DesIf) == _contaDesifRJAntiga)
                        {
                            desif430.Cod_Trib_DesIf = _contaDesifRJNova; // os movimentos foram mapeados para a conta 151001000 (antiga 151019000) 
                        }
                        desIfRegistroList.Add(desif430);
                    }
                }
            
            if (_gerar0430ComContasSemMovimentoComPrefixo7)
            {
                // Adds the accounts without movement; once they are added, the final list is
                // ordered by sub-title instead of by group key.
                AdicionaContasSemMovimentoComPrefixo7No0430(empresa, codigoDesIf, movimentoList, desIfRegistroList);    
            }
            
            return desIfRegistroList;
            
            
        }

        /// <summary>
        /// Adds zero-value 0430 lines for "7" accounts that have no movement left in the filtered
        /// list, then re-sorts the whole list by sub-title in place, so the caller's list reference
        /// sees the new order.
        /// </summary>
        private void AdicionaContasSemMovimentoComPrefixo7No0430(
            Entidade empresa, 
            List<DesIfCodigosdeTributacao> codigoDesIf, 
            List<MovimentoContabil> movimentoList,
            List<DesIfRegistro0430> movimentoDesIfRegistro0430
        )
        {
            //Obtenho as contas que tem movimento
            
            var contasComMovimento = movimentoList.Select(v => v.Account).Distinct().ToList();
            
            //Obtenho as contas do tipo 7 que NAO tem movimento 
            var contasComOuSemMovimentoSemMovimento =_contasComCodigoDesIf
                .Where(c => c.U_TX_ContaCOSIF.StartsWith(prefixoContaReceita)).Select(v=>v.AcctCode).Distinct().ToList();

            // The movements have already lost every line without a DES-IF code, so an account
            // whose lines all lacked a code counts as having no movement.
            var contasSemMovimento = contasComOuSemMovimentoSemMovimento.Except(contasComMovimento).ToList();
            
            
            // Each account code is looked up again in the shared list to reach its full record.
            foreach (var codigoConta in contasSemMovimento)
            {
                var contaContabil = _contasComCodigoDesIf
                    .Find(v => v.AcctCode.SomenteNumeros().Equals(codigoConta.SomenteNumeros()));
                
                if (contaContabil != null)
                {

                    // Sub-title follows the same COSIF-or-ledger choice as the movement lines.
                    var subTitu =  _periodoDesif.ConsiderarContaCosif0430 ? contaContabil.U_TX_ContaCOSIF : contaContabil.AcctCode;

                    // When no aliquot shares the account's DES-IF code a new, empty aliquot object
                    // is used, so Aliq_ISSQN takes its default value.
                    var aliquotaIss = _aliquotaIss
                        .FirstOrDefault(v => v.CodigoDesIfID.SomenteNumeros() ==
                                             contaContabil.U_TX_CodigoDesIf.SomenteNumeros()) ?? new DesIfAliquotaIss();
                    
                    // No period id, amounts or ledger references are set; those properties keep
                    // their defaults.
                    var desif430 = new DesIfRegistro0430
                    {
                        Cod_Depe = empresa.IM.SomenteNumeros(),
                        Sub_Titu = subTitu.SomenteNumeros(),
                        Des_Mista = CodigoPadraoDesdobramentoContaMista,
                        Cod_Trib_DesIf = contaContabil.U_TX_CodigoDesIf.SomenteNumeros(),
                        Desc_Trib_DesIf =
                            codigoDesIf.Where(c => c.Codigo == contaContabil.U_TX_CodigoDesIf)?.FirstOrDefault()
                                ?.Descricao ?? string.Empty,
                        Account = contaContabil.AcctCode,
                        Aliq_ISSQN = aliquotaIss.Aliquota
                    };
                    
                    if (_gerar0430ComContasSemMovimentoComPrefixo7 && StringExtentions.OnlyNumbers(desif430.Cod_Trib_DesIf) == _contaDesifRJAntiga)
                    {
                        desif430.Cod_Trib_DesIf = _contaDesifRJNova; // os movimentos foram mapeados para a conta 151001000 (antiga 151019000) 
                    }
                    
                    // Only accounts whose code converts to a positive number are appended.
                    if (desif430.Cod_Trib_DesIf.To<int>() > 0)
                    {
                        movimentoDesIfRegistro0430.Add(desif430);    
                    }
                    
                    
                    
                }
            }
            
            // The list is sorted into a copy, cleared and refilled, which keeps the caller's list
            // instance.
            var registrosOrdenados = movimentoDesIfRegistro0430.OrderBy(v => v.Sub_Titu).ToList();
            movimentoDesIfRegistro0430.Clear();
            movimentoDesIfRegistro0430.AddRange(registrosOrdenados);
        }
        
        
        /// <summary>
        /// Reads the chart of accounts of the entity's company database with the DES-IF fields
        /// added, keeping only accounts that have both a COSIF and a DES-IF code.
        /// </summary>
        private List<PlanodeContas> ObterContasDesIf(int entidadeId)
        {
            // The entity is loaded again here to reach its company database.
            var tableAdapter = new TableQuery( new ChartOfAccount( DBGaldeZa.GetByKey<Entidade>(entidadeId).CompanyDb) );

            var collumn1 = new TableAdapterField( PlanodeContas.FieldsName.U_TX_CodigoDesIf, PlanodeContas.Description.U_TX_CodigoDesIf, 20);

            var collumn2 = new TableAdapterField(PlanodeContas.FieldsName.FatherNum, PlanodeContas.Description.FatherNum, 20);

            var collumn3 = new TableAdapterField( PlanodeContas.FieldsName.U_TX_ContaCOSIF, PlanodeContas.Description.U_TX_ContaCOSIF, 20);
            
            var collumn4 = new TableAdapterField( PlanodeContas.FieldsName.U_TX_Des_Mista, PlanodeContas.Description.U_TX_Des_Mista, 2);

            var collumn5 = new TableAdapterField( PlanodeContas.FieldsName.U_TX_OutrosProdServDesIf, PlanodeContas.Description.U_TX_OutrosProdServDesIf, 20);
            
            var collumn6 = new TableAdapterField( PlanodeContas.FieldsName.Levels, PlanodeContas.Description.Levels, 1);

            var collumn7 = new TableAdapterField( PlanodeContas.FieldsName.U_TX_Des_ContaSuperior, PlanodeContas.Description.U_TX_Des_ContaSuperior, 20);

            tableAdapter.Fields.Add(collumn1);
            tableAdapter.Fields.Add(collumn2);
            tableAdapter.Fields.Add(collumn3);
            tableAdapter.Fields.Add(collumn4);
            tableAdapter.Fields.Add(collumn5);
            tableAdapter.Fields.Add(collumn6);
            tableAdapter.Fields.Add(collumn7);
            
            // Both conditions are combined with And: COSIF not null and DES-IF code not null.
            tableAdapter.Where.Add( new QueryParam( collumn3, eCondition.NotIsNull )
                                    {
                                        Relationship = eRelationship.And
                                    } );

            tableAdapter.Where.Add( new QueryParam( collumn1, eCondition.NotIsNull )
                                    {
                                        Relationship = eRelationship.And
                                    } );
            SqlDialectFactory.Generator.GetSelectStatment(tableAdapter);
            
            
            // Rows are mapped by GetListAccountDesif and sorted by COSIF and then by split code;
            // GetAllModulo depends on this order for its lists.
            return
              this.Query < PlanodeContas >( tableAdapter, GetListAccountDesif ).ToList()
                                             .OrderBy(c => c.U_TX_ContaCOSIF)
                                             .ThenBy(x => x.U_TX_Des_Mista)
                                             .ToList();
        }
        
        /// <summary>
        /// Maps one reader row to an account with code, name, parent, level and the DES-IF fields.
        /// </summary>
        private static PlanodeContas GetListAccountDesif( IDataReader listAccount )
        {
            return new PlanodeContas() {
                                           AcctCode       = listAccount.Field<string>(PlanodeContas.FieldsName.AcctCode),
                                           AcctName       = listAccount.Field< string >( PlanodeContas.FieldsName.AcctName ),
                                           U_TX_CodigoDesIf        = listAccount.Field<string>(PlanodeContas.FieldsName.U_TX_CodigoDesIf),
                                           FatherNum        = listAccount.Field<string>(PlanodeContas.FieldsName.FatherNum),
                                           U_TX_ContaCOSIF        = listAccount.Field<string>(PlanodeContas.FieldsName.U_TX_ContaCOSIF),
                                           U_TX_Des_Mista        = listAccount.Field<string>(PlanodeContas.FieldsName.U_TX_Des_Mista),
                                           U_TX_OutrosProdServDesIf        = listAccount.Field<string>(PlanodeContas.FieldsName.U_TX_OutrosProdServDesIf),
                                           Levels        = listAccount.Field<int>(PlanodeContas.FieldsName.Levels),
                                           U_TX_Des_ContaSuperior        = listAccount.Field<string>(PlanodeContas.FieldsName.U_TX_Des_ContaSuperior)
                                           
                                           

                                       };
        }

        /// <summary>
        /// Lists stored periods, optionally filtered by entity and by declaration module.
        /// </summary>
        public List<DesIfPeriodo> GetLote(int moduloDeclaracao, string entidadeId)
        {
            var keyValuesList    = new List<KeyValuePair<string, object>>();


            // The entity id arrives as text and is converted to int for the filter.
            if( !entidadeId.IsNullOrEmpty() )
            {
                keyValuesList.Add(
                                  new KeyValuePair< string, object >(
                                                                     DesIfPeriodo.FieldsName.EntidadeId,
                                                                     entidadeId.To< int >() ) );
            }
            
            // A zero module adds no filter.
            if( !moduloDeclaracao.IsZeroOrNull() )
                keyValuesList.Add(
                                  new KeyValuePair< string, object >(
                                                                     DesIfPeriodo.FieldsName.ModuloDaDeclaracao,
                                                                     moduloDeclaracao ) );

            // With neither filter, an empty filter array is passed.
            return DBGaldeZa.GetAll< DesIfPeriodo >( keyValuesList.ToArray() );
        }

        /// <summary>
        /// Each loader below follows one pattern: load a record by key, build a query on its table
        /// filtered by DesIfPeriodoId equal to the same id, then fill a list from that query.
        /// </summary>
        public List<DesIfRegistro0100> LoadDesIfRegistro0100(int id)
        {
         
            // The same id serves both as the record key and as the period id in the filter below.
            var objDesIFReg0100    = DBGaldeZa.GetByKey<DesIfRegistro0100>(id);
            TableQuery tbl        = new TableQuery(objDesIFReg0100);
            // Filter: the record's period id equals the argument.
            tbl.Where.Add(new QueryParam(objDesIFReg0100.Collumns[DesIfRegistro0100.FieldsName.DesIfPeriodoId], id));
            tbl.Fields.Add(objDesIFReg0100.Collumns[DesIfRegistro0430.FieldsName.DesIfPeriodoId]);
            SqlDialectFactory.Generator.GetSelectStatment(tbl);

            return objDesIFReg0100.FillCollection<DesIfRegistro0100>(tbl);
        }

        /// <summary>
        /// Same pattern for register 0200.
        /// </summary>
        public List<DesIfRegistro0200> LoadDesIfRegistro0200(int id)
        {
            var objDesIFReg0200 = DBGaldeZa.GetByKey<DesIfRegistro0200>(id);
            TableQuery tbl      = new TableQuery(objDesIFReg0200);
            tbl.Where.Add(new QueryParam(objDesIFReg0200.Collumns[DesIfRegistro0200.FieldsName.DesIfPeriodoId], id));
            tbl.Fields.Add(objDesIFReg0200.Collumns[DesIfRegistro0430.FieldsName.DesIfPeriodoId]);
            SqlDialectFactory.Generator.GetSelectStatment(tbl);

            return objDesIFReg0200.FillCollection<DesIfRegistro0200>(tbl);
        }

        /// <summary>
        /// Same pattern for register 0300.
        /// </summary>
        public List<DesIfRegistro0300> LoadDesIfRegistro0300(int id)
        {
            var objDesIFReg0300 = DBGaldeZa.GetByKey<DesIfRegistro0300>(id);
            TableQuery tbl      = new TableQuery(objDesIFReg0300);
            tbl.Where.Add(new QueryParam(objDesIFReg0300.Collumns[DesIfRegistro0300.FieldsName.DesIfPeriodoId], id));
            tbl.Fields.Add(objDesIFReg0300.Collumns[DesIfRegistro0430.FieldsName.DesIfPeriodoId]);
            SqlDialectFactory.Generator.GetSelectStatment(tbl);
         
            return objDesIFReg0300.FillCollection<DesIfRegistro0300>(tbl);
        }

        /// <summary>
        /// Same pattern for register 0400.
        /// </summary>
        public List<DesIfRegistro0400> LoadDesIfRegistro0400(int id)
        {
            var objDesIFReg0400 = DBGaldeZa.GetByKey<DesIfRegistro0400>(id);
            TableQuery tbl      = new TableQuery(objDesIFReg0400);
            tbl.Where.Add(new QueryParam(objDesIFReg0400.Collumns[DesIfRegistro0400.FieldsName.DesIfPeriodoId], id));
            tbl.Fields.Add(objDesIFReg0400.Collumns[DesIfRegistro0430.FieldsName.DesIfPeriodoId]);
            SqlDialectFactory.Generator.GetSelectStatment(tbl);
         
            return objDesIFReg0400.FillCollection<DesIfRegistro0400>(tbl);
        }

        /// <summary>
        /// Same pattern for register 0410.
        /// </summary>
        public List<DesIfRegistro0410> LoadDesIfRegistro0410(int id)
        {
            var objDesIFReg0410 = DBGaldeZa.GetByKey<DesIfRegistro0410>(id);
            TableQuery tbl      = new TableQuery(objDesIFReg0410);
            tbl.Where.Add(new QueryParam(objDesIFReg0410.Collumns[DesIfRegistro0410.FieldsName.DesIfPeriodoId], id));
            tbl.Fields.Add(objDesIFReg0410.Collumns[DesIfRegistro0430.FieldsName.DesIfPeriodoId]);
            SqlDialectFactory.Generator.GetSelectStatment(tbl);

            return objDesIFReg0410.FillCollection<DesIfRegistro0410>(tbl);
        }

        /// <summary>
        /// Same pattern for register 0430.
        /// </summary>
        public List<DesIfRegistro0430> LoadDesIfRegistro0430(int id)
        {
            var objDesIFReg0430 = DBGaldeZa.GetByKey<DesIfRegistro0430>(id);
            TableQuery tbl      = new TableQuery(objDesIFReg0430);
            tbl.Where.Add(new QueryParam(objDesIFReg0430.Collumns[DesIfRegistro0430.FieldsName.DesIfPeriodoId], id));
            tbl.Fields.Add(objDesIFReg0430.Collumns[DesIfRegistro0430.FieldsName.DesIfPeriodoId]);
            SqlDialectFactory.Generator.GetSelectStatment(tbl);

            return objDesIFReg0430.FillCollection<DesIfRegistro0430>(tbl);
        }

        /// <summary>
        /// Same pattern for register 0440.
        /// </summary>
        public List<DesIfRegistro0440> LoadDesIfRegistro0440(int id)
        {
            var objDesIFReg0440 = DBGaldeZa.GetByKey<DesIfRegistro0440>(id);
            TableQuery tbl      = new TableQuery(objDesIFReg0440);
            tbl.Where.Add(new QueryParam(objDesIFReg0440.Collumns[DesIfRegistro0440.FieldsName.DesIfPeriodoId], id));
            tbl.Fields.Add(objDesIFReg0440.Collumns[DesIfRegistro0430.FieldsName.DesIfPeriodoId]);
            SqlDialectFactory.Generator.GetSelectStatment(tbl);
      
            return objDesIFReg0440.FillCollection<DesIfRegistro0440>(tbl);
        }

        /// <summary>
        /// Same pattern for register 1000.
        /// </summary>
        public List<DesIfRegistro1000> LoadDesIfRegistro1000(int id)
        {
            var objDesIFReg1000 = DBGaldeZa.GetByKey<DesIfRegistro1000>(id);
            TableQuery tbl      = new TableQuery(objDesIFReg1000);
            tbl.Where.Add(new QueryParam(objDesIFReg1000.Collumns[DesIfRegistro1000.FieldsName.DesIfPeriodoId], id));
            tbl.Fields.Add(objDesIFReg1000.Collumns[DesIfRegistro0430.FieldsName.DesIfPeriodoId]);
            SqlDialectFactory.Generator.GetSelectStatment(tbl);

            return objDesIFReg1000.FillCollection<DesIfRegistro1000>(tbl);
        }
    }
}
