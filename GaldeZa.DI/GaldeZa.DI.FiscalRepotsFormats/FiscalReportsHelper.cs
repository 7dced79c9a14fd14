/*
 * Registers a fixed catalogue of fiscal, accounting and export report layouts in the report layout
 * table, building each layout from a report template embedded in this assembly. GetReportList
 * produces descriptor entries, and their content depends on whether the connection is HANA.
 * GetReportLayoutList turns each entry into a ReportLayout that carries a parent folder id, a Guid
 * tag, one user variable and one computer variable per query, and the template stream loaded by
 * GetFile. Add saves every built layout, while Update loads the layouts already stored under the
 * same folders, refreshes those whose GUIDTag matches and appends the rest. Both first run
 * SaveFiscalFolders, which must succeed first because each layout looks up its parent folder by
 * GUID and throws when that folder is absent.
 */
using Obberel.DI;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Globalization;
using GaldeZa.DI.ReportLayouts;
using TaxOne.Tipos;

namespace GaldeZa.DI.FiscalRepotsFormats
{
    /// <summary>
    /// Classe para geração dos relatórios fiscais 
    /// </summary>
    public class FiscalReportsHelper
    {
        #region Fields
        /// <summary>
        /// GUID da pasta onde ficarão os Livros Fiscais
        /// </summary>
        private const string LIVRO_FISCAL_GUID = "BC7535EE-5380-4b1a-8F59-F2BEF1F0B48F";

        /// <summary>
        /// GUID da pasta onde ficarão os Relatórios Contábeis
        /// </summary>
        private const string RELATORIOS_CONTABEIS_GUID = "DBD3E429-6F2E-4a0a-AF78-328A39A8CB9A";

        /// <summary>
        /// GUID da pasta onde ficarão as Obrigações Fiscais
        /// </summary>
        private const string OBRIGACOES_FISCAIS_GUID = "728C420F-D624-4b31-91BC-BCDF41B8C391";
        /// <summary>
        /// GUID da pasta onde ficará os relatórios magnéticos especiais
        /// </summary>
        private const string MAGNETICOS_ESPECIAIS_GUID = "81213C75-D3E6-4fc3-B6CD-5FCF0D5CA06F";
        /// <summary>
        /// Indica computador 
        /// </summary>
        private const string ComputerNameParam = "COMPUTADOR";
        /// <summary>
        /// Indica Usuario
        /// </summary>
        private const string UserNameParam = "USUARIO";
        #endregion

        #region Métodos Privados
        /// <summary>
        /// Retorna os relatórios a serem adicionados na tabela do Sistema
        /// </summary>
        /// <returns>Lista Com Todos os Arquivos de Recursos de Relatórios</returns>
        private IEnumerable<ReportResourceFile> GetReportList()
        {
            // The connection's HANA flag is read once here and decides which entries the list
            // gets. Some reports are added only for HANA, a larger set only for other databases,
            // and the services-taken report gets extra queries on HANA. GetFile reads the same
            // flag again on its own to choose which template variant to load.
            bool UseHana = Connection.Instance.IsHana;

            // Entries are collected in a List because the HANA step below finds and changes one of
            // them after it is added. Each entry's GUIID is what Update uses to match a stored
            // layout, so changing a GUIID makes that report look new and leaves the old stored one
            // unmatched.
            var result = new List<ReportResourceFile>();

            #region Pasta de Livros Fiscais
            //Livro de Saída Modelo P2 Padrão 3
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "F1840A9E-518A-4BC7-967C-9939EAB6C69E",
                ReportName = "Livro de Saida Modelo P2 Padrao 3",
                ResourceFileName = "047_Livro_de_Saida_Modelo_P2_Padrao3",
                QueryNames = new List<string>()
                {
                    "LivroFiscal"
                    , "ResumoUF"
                    , "ResumoCFOP"
                    , "ResumoUFCFOP"
                    , "ResumoUFIPI"
                    , "ResumoCFOPIPI"
                    , "ResumoUFCFOPIPI"
                }
            });

            //Livro de Saída Modelo P2A Padrão 3
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "C8253969-BF1C-4650-9B2C-E18FAAE8BD2E",
                ReportName = "Livro de Saida Modelo P2-A Padrao 3",
                ResourceFileName = "046_Livro_de_Saida_Modelo P2A_Padrao3",
                QueryNames = new List<string>()
                {
                    "LivroFiscal"
                    , "ResumoUF"
                    , "ResumoCFOP"
                    , "ResumoUFCFOP"
                    , "ResumoUFAliq"
                }
            });

            //Livro de Entrada Modelo P1 Padrão 3
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "B3F05322-B512-4170-A52F-0D9AAA11E22F",
                ReportName = "Livro de Entrada Modelo P1 Padrao 3",
                ResourceFileName = "044_Livro_de_Entrada_P1_Padrao3",
                QueryNames = new List<string>()
                {
                    "LivroFiscal"
                    , "ResumoUF"
                    , "ResumoCFOP"
                    , "ResumoUFCFOP"
                    , "ResumoUFIPI"
                    , "ResumoCFOPIPI"
                    , "ResumoUFCFOPIPI"
                }
            });

            //Livro de Entrada Modelo P1A Padrão 3
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "6C4B12E6-EA98-49CB-8A4C-854887650587",
                ReportName = "Livro de Entrada Modelo P1-A Padrao 3",
                ResourceFileName = "045_Livro_de_Entrada_P1A_Padrao3",
                QueryNames = new List<string>()
                {
                    "LivroFiscal"
                    , "ResumoUF"
                    , "ResumoCFOP"
                    , "ResumoUFCFOP"
                    , "ResumoUFAliq"
                }
            });

            //Livro de Saida - Lei Complementar 87/2015
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "6D50E34B-FCF3-4146-ADB0-B0753A329932",
                ReportName = "Livro de Saida - Lei Complementar 87/2015",
                ResourceFileName = "061_LeiComplementar87-2015",
                QueryNames = new List<string>()
                {
                    "LivroFiscal"
                    , "ResumoUF"
                    , "ResumoUFCFOP"
                    , "ResumoCFOP"
                    , "ResumoCFOPAliq"
                }
            });

            //Livro de Entrada Modelo P1
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "1E468219-8B89-402d-8A9D-D6D930422977",
                ReportName = "Livro de Entrada Modelo P1",
                ResourceFileName = "001_LivroEntradaModeloP1",
                QueryNames = new List<string>()
                {
                    "LivroFiscal"
                    , "ResumoUF"
                    , "ResumoCFOP"
                    , "ResumoUFCFOP"
                    , "ResumoCFOPAliq"
                }
            });

            //Livro de Entrada Modelo P1A
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "F8DCF042-2602-45ae-8E55-8DF4E982A89F",
                ReportName = "Livro de Entrada Modelo P1A",
                ResourceFileName = "002_LivroEntradaModeloP1A",
                QueryNames = new List<string>()
                {
                    "LivroFiscal"
                    , "ResumoUF"
                    , "ResumoCFOP"
                    , "ResumoUFCFOP"
                    , "ResumoCFOPAliq"
                }
            });

            //Livro de Saída Modelo P2 
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "DA0F1DF1-F69E-4e9b-9407-B67C72941387",
                ReportName = "Livro de Saída Modelo P2",
                ResourceFileName = "003_LivroSaidasModeloP2",
                QueryNames = new List<string>()
                {
                    "LivroFiscal"
                    , "ResumoUF"
                    , "ResumoCFOP"
                    , "ResumoUFCFOP"
                    , "ResumoCFOPAliq"
                }
            });

            //Livro de Saída Modelo P2A 
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "54EB099A-3D2B-44ec-8EC9-AEAACB179630",
                ReportName = "Livro de Saida Modelo P2A ",
                ResourceFileName = "004_LivroSaidasModeloP2A",
                QueryNames = new List<string>()
                {
                    "LivroFiscal"
                    , "ResumoUF"
                    , "ResumoCFOP"
                    , "ResumoUFCFOP"
                    , "ResumoCFOPAliq"
                }
            });

            //Livro de Saída Modelo P2A - Padrão 2
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "683F9E24-7FE2-45A8-9FE3-F4011D66371B",
                ReportName = "Livro de Saida Modelo P2A - Padrao 2",
                ResourceFileName = "034_LivroSaidasModeloP2APadrao2",
                QueryNames = new List<string>()
                {
                    "LivroFiscal"
                    , "ResumoUF"
                    , "ResumoCFOP"
                    , "ResumoUFCFOP"
                    , "ResumoCFOPAliq"
                }
            });

            //LIVRO FISCAL PIS COFINS - MOVIMENTO FISCAL (COMPETENCIA)
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "7C33B077-BBC5-44DA-9D77-4DB5C244C5F6",
                ReportName = "Livro Fiscal PIS COFINS - Competência",
                ResourceFileName = "040_LivroFiscalPISCOFINS",
                QueryNames = new List<string>()
                {
                    "MovFiscal"
                    , "MovCST"
                    , "MovCFOP"
                    , "MovProduto"
                }
            });

            //Registro de Apuração ICMS Modelo P9
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "9C6B0A48-34E3-42f6-9A21-04466B65D8A3",
                ReportName = "Registro de Apuracao ICMS Modelo P9",
                ResourceFileName = "005_RegistroApuracaoICMSModeloP9",
                QueryNames = new List<string>()
                {
                    "MvApuracaoEntradas"
                    , "MvApuracaoSaidas"
                }
            });

            //Livro de Impostos Retidos
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "B485C3B9-FC07-487A-B643-FD73F47E7634",
                ReportName = "Livro de Impostos Retidos",
                ResourceFileName = "050_ImpostosRetidos",
                QueryNames = new List<string>()
                {
                    "LivroFiscal",
                    "ResumoAliq"
                }
            });

            //Registro de Apuração IPI Modelo P8
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "31D170D7-9534-4801-91B3-7468B6D7B955",
                ReportName = "Registro de Apuracao IPI Modelo P8",
                ResourceFileName = "010_RegistroApuracaoIPIModeloP9",
                QueryNames = new List<string>()
                {
                    "MvApuracaoEntradas"
                    , "MvApuracaoSaidas"
                }
            });

            //Registro de Apuração ICMS ST Modelo P9
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "E5C7DB77-74F8-415c-B600-EEAFC8E23FB4",
                ReportName = "Registro de Apuracao ICMS-ST Modelo P9",
                ResourceFileName = "014_RegistroApuracaoICMSSTModeloP9",
                QueryNames = new List<string>()
                {
                    "MvApuracaoEntradas"
                    , "MvApuracaoSaidas"
                    , "myResumoApuracaoUf"
                    , "myResumoApuracaoUfEnt"
                }
            });

            //Resumo de Apuração Modelo P8 / P9
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "380169AF-301E-4b16-B2C3-0319C829855D",
                ReportName = "Resumo de Apuracao Modelo P8 / P9",
                ResourceFileName = "006_ResumoApuracaoModeloP9",
                QueryNames = new List<string>()
                {
                }
            });

            //Listagem de Emitentes Modelo P10
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "20641BB9-F873-401D-AD01-BA42E502BBE9",
                ReportName = "Listagem de Emitentes Modelo P10",
                ResourceFileName = "007_ListagemEmitentesModeloP10",
                QueryNames = new List<string>()
                {
                    "Emitentes"
                }
            });

            //Tabela de Mercadorias e Serviços P11
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "4D985DD3-32E8-4141-9B4F-2855283AFC0C",
                ReportName = "Tabela de Mercadorias e Servicos P11",
                ResourceFileName = "008_TabelaMercadorias",
                QueryNames = new List<string>()
                {
                    "TabelaMercadorias"
                }
            });

            //Registro de Inventário Modelo P7
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "7AB842C3-4744-4fbf-8243-D63BA5823994",
                ReportName = "Registro de Inventario Modelo P7",
                ResourceFileName = "009_RegistroInventarioModeloP7",
                QueryNames = new List<string>()
                {
                    "Inventario"
                }
            });

            //Registro de Inventário Modelo P7 - Padrão 2
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "5FE67491-D52D-4AB2-A09D-512CFA5A48D9",
                ReportName = "Registro de Inventario Modelo P7 - Padrao 2",
                ResourceFileName = "027_RegistroInventarioModeloP7_CodigoItemSeparado",
                QueryNames = new List<string>()
                {
                    "Inventario"
                }
            });

            //Relatório de Mapa Resumo Modelo 1
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "442FE325-FF23-40c1-A3E8-187DF0EEA90B",
                ReportName = "Mapa Resumo de ECF",
                ResourceFileName = "015_MapaResumoECF",
                QueryNames = new List<string>()
                {
                }
            });

            //Termo De Abertura / Encerramento Livro de Entrada-Saida
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "FFCAF5C4-D3B5-4453-9A80-934AE6C10DDF",
                ReportName = "Termo de Abertura/Encerramento",
                ResourceFileName = "018_TermoAbertura",
                QueryNames = new List<string>()
                {
                    "TermoAbertura"
                }
            });
            //Termo De Abertura / Encerramento Livro de Entrada-Saida Modelo 2
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "89A38DF0-D35C-47A6-AF15-9984CB86C27E",
                ReportName = "Termo de Abertura/Encerramento Modelo 2",
                ResourceFileName = "034_TermoAberturaModelo2",
                QueryNames = new List<string>()
                {
                    "TermoAbertura"
                }
            });

            //LIVRO SAIDA RETRATO PARA LANDSCAPE
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "FB52D089-1220-431C-BA13-C3CCE7F96B33",
                ReportName = "Livro de Saida Modelo P2 - Padrao 2",
                ResourceFileName = "022_LivroSaidasModeloP2A - Retrato",
                QueryNames = new List<string>()
                {
                    "LivroFiscal"
                    , "ResumoUF"
                }
            });
            //LIVRO ENTRADA RETRATO PARA LANDSCAPE
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "524BD2B6-DF5D-4610-A443-D7D10DB4251C",
                ReportName = "Livro de Entrada Modelo P1A - Padrao 2",
                ResourceFileName = "023_LivroEntradaModeloP1A- Padrao2",
                QueryNames = new List<string>()
                {
                    "LivroFiscal"
                    , "ResumoCFOP"
                    , "ResumoUFCFOP"
                    , "ResumoUF"
                }
            });
            //Livro de servicos tomados Modelo 56
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "4839B57B-4280-4B1E-B45D-3A2295FB8311",
                ReportName = "Livro de Servicos Tomados Modelo 56",
                ResourceFileName = "026_LivroServicoModelo56",
                QueryNames = new List<string>()
                {
                    "LivroFiscal"
                    ,"ResumoAliq"
                }
            });

            // Only on HANA, the services-taken entry added just above gets two more queries. It
            // ends with four query names instead of two, which GetVariables turns into eight
            // variables instead of four. This block must stay after that entry is added, or the
            // lookup finds nothing and the change is silently skipped.
            if (UseHana)
            {
                // The lookup compares GUIID strings exactly and case-sensitively, so this literal
                // must match the one used when the entry was added, character for character.
                var myServicosTomados = result.FirstOrDefault(x => x.GUIID == "4839B57B-4280-4B1E-B45D-3A2295FB8311");
                // The null-conditional operators make both additions do nothing when no entry or
                // no query list is found. The order of the two names is the order in which their
                // variable pairs are built.
                myServicosTomados?.QueryNames?.Add("ListaEstados");
                myServicosTomados?.QueryNames?.Add("ListaMunicipio");
            }

            //Livro de servicos prestados Modelo 51
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "10C8A223-984A-4307-A187-80976BC05574",
                ReportName = "Livro de Servicos Prestados Modelo 51 Modelo 1",
                ResourceFileName = "029_LivroServicoPrestadoModelo51",
                QueryNames = new List<string>()
                {
                    "LivroFiscal"
                    ,"ResumoAliq"
                }
            });

            // This is the second services-provided layout. It has the same folder and the same two
            // queries as the entry before it and differs only in name, GUIID and template
            // resource, so both end with four variables.
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "2D9D8584-8B4C-46CC-BA11-03A1494F3D1B",
                ReportName = "Livro de Servicos Prestados Modelo 51 Modelo 2",
                ResourceFileName = "036_LivroServicoPrestadoModelo51Padrao2",
                QueryNames = new List<string>()
                {
                    "LivroFiscal"
                    ,"ResumoAliq"
                }
            });

            //Livro CIAP - Modelo D
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "4323C478-937F-4155-9C8A-5DCF99FDFE95",
                ReportName = "Livro CIAP - Modelo D",
                ResourceFileName = "043_Ciap_ModeloD",
                QueryNames = new List<string>()
                {
                }
            });
            #endregion
            #region Pasta de Relatórios Contabeis

            //Balancete
            result.Add(new ReportResourceFile()
            {
                FatherGUID = RELATORIOS_CONTABEIS_GUID,
                GUIID = "3D302CE9-4116-4d80-BDA0-A93B2591B322",
                ReportName = "Balancete",
                ResourceFileName = "020_Balancete",
                QueryNames = new List<string>()
                {
                    "Balancete"
                }
            });

            #endregion
            // Everything in this block is catalogued only when the connection is not HANA, and the
            // else branch adds the presumed-credit book only for HANA. On HANA these GUIDs are
            // absent from the built list, so Update leaves any stored layouts carrying them
            // untouched. Because DPI is the only entry under Magnéticos Especiais, that folder
            // contributes no layouts on HANA.
            if (!UseHana)
            {
                // This deferral book for PIS/COFINS reads the same MovCaixa query as the
                // cash-basis book, which is added after this block for both database kinds.
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = LIVRO_FISCAL_GUID,
                    GUIID = "14D247E4-5FAF-474A-BFA4-AEAA06426431",
                    ReportName = "Livro Fiscal PIS COFINS - Diferimento",
                    ResourceFileName = "070_LivroDiferimentoPisCofins",
                    QueryNames = new List<string>()
                    {
                        "MovCaixa"
                    }
                });

                // This is the third inventory layout under the P7 name. It shares the Inventario
                // query with the two added earlier and differs by its template resource, whose
                // suffix is different so that GetFile's substring search can tell the three apart.
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = LIVRO_FISCAL_GUID,
                    GUIID = "6FD782ED-C7B7-4FCE-BF66-FD13650F0238",
                    ReportName = "Registro de Inventario Modelo P7 - Padrao 3",
                    ResourceFileName = "027_RegistroInventarioModeloP7_TipoItem",
                    QueryNames = new List<string>()
                    {
                        "Inventario"
                    }
                });

                //Relatório de Mapa Resumo Modelo 2
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = LIVRO_FISCAL_GUID,
                    GUIID = "7574C761-BA95-4254-8AD1-220635D4F12C",
                    ReportName = "Mapa Resumo de ECF - Modelo 2",
                    ResourceFileName = "016_MapaResumo_ECFModelo2",
                    QueryNames = new List<string>()
                {
                }
                });

                // This is the third ECF summary layout. The first two have no queries and so no
                // variables, but this one binds the Municipio query and therefore gets two
                // variables.
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = LIVRO_FISCAL_GUID,
                    GUIID = "4AF5956D-FAC3-474E-9C0F-91813D304AC0",
                    ReportName = "Mapa Resumo de ECF - Modelo 3",
                    ResourceFileName = "041_MapaResumo_ECFModelo3",
                    QueryNames = new List<string>()
                {
                    "Municipio"
                }
                });
                //Resumo De Redução Z Conferencia
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = LIVRO_FISCAL_GUID,
                    GUIID = "8FFA4E77-BB06-4c16-A00E-452B8A623A36",
                    ReportName = "Resumo de Reducoes Z Conferencia",
                    ResourceFileName = "016_ResumoReducaoZConferencia",
                    QueryNames = new List<string>()
                    {
                    }
                });
                //Registro de Duplicatas
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = LIVRO_FISCAL_GUID,
                    GUIID = "BC5CD5EA-3AAD-487E-91B2-B648C7B34CCA",
                    ReportName = "Registro de Duplicatas",
                    ResourceFileName = "030_RegistroDuplicatas",
                    QueryNames = new List<string>()
                    {
                        "Duplicatas"
                    }
                });

                //Cat 17 - Modelo 3
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = LIVRO_FISCAL_GUID,
                    GUIID = "8ACCAF32-44C9-416D-A443-AFA0ECDEC502",
                    ReportName = "Cat 17 - Estoque - Modelo 3",
                    ResourceFileName = "031_Cat17_estoque_modelo3",
                    QueryNames = new List<string>()
                    {
                        "LivroFiscal"
                    }
                });
                //Cat 17 - Modelo 5
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = LIVRO_FISCAL_GUID,
                    GUIID = "839418DB-88AB-462B-9158-6D5F4B2C2534",
                    ReportName = "Cat 17 - Apuracao - Modelo 5",
                    ResourceFileName = "032_Cat17_apuracao_modelo5",
                    QueryNames = new List<string>()
                    {
                        "LivroFiscal"
                    }
                });
                //Cat 17 - Modelo 1
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = LIVRO_FISCAL_GUID,
                    GUIID = "A1ADF126-D548-4431-9D12-9769B31329EA",
                    ReportName = "Cat 17 - Apuracao - Modelo 1",
                    ResourceFileName = "033_Cat17_apuracao_modelo1",
                    QueryNames = new List<string>()
                    {
                        "LivroFiscal"
                    }
                });

                //Resumo Fiscal UF x CFOP x Aliquotas
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = LIVRO_FISCAL_GUID,
                    GUIID = "DCCEF0AB-F582-4BC1-B82F-65DDBFB57A4E",
                    ReportName = "Resumo Fiscal UF X CFOP X Aliquotas",
                    ResourceFileName = "049_Resumo_Fiscal_UF_x_CFOP_x_Aliq",
                    QueryNames = new List<string>()
                    {
                        "ResumoUFEntradas"
                        ,"ResumoUFSaidas"
                    }
                });

                //Resumo Fiscal CFOP x Aliquotas
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = LIVRO_FISCAL_GUID,
                    GUIID = "8FA2A4C8-4F94-4FA7-8DD2-8F0CDF4AD763",
                    ReportName = "Resumo Fiscal CFOP X Aliquotas",
                    ResourceFileName = "048_Resumo_Fiscal_CFOP_x_Aliq",
                    QueryNames = new List<string>()
                    {
                        "ResumoUFEntradas"
                        ,"ResumoUFSaidas"
                    }
                });

                //Livro Caixa Produtor Rural
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = LIVRO_FISCAL_GUID,
                    GUIID = "E5FD1193-2211-4335-9A71-303304C58CB8",
                    ReportName = "Livro Caixa Produtor Rural",
                    ResourceFileName = "062_LivroCaixaProdutorRural",
                    QueryNames = new List<string>()
                    {
                        "CashFlow",
                        "ResumoMes",
                        "CashFlowGroup"
                    }
                });

                #region Pasta de Relatórios Contabeis
                //Razão
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = RELATORIOS_CONTABEIS_GUID,
                    GUIID = "3A49A1E1-A375-4281-A916-EA24897EE30D",
                    ReportName = "Razao por Conta",
                    ResourceFileName = "019_Razao",
                    QueryNames = new List<string>()
                    {
                       "Razao"
                    }
                });

                //Relatórios Financeiros
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = RELATORIOS_CONTABEIS_GUID,
                    GUIID = "F059DF25-8994-46cc-A0C0-3458DA4816AE",
                    ReportName = "Relatorios Financeiros",
                    ResourceFileName = "021_RelModeloFinanceiroCCProject",
                    QueryNames = new List<string>()
                    {
                       "RelFinanceiro"
                       , "ModeloFinanceiro"
                    }
                });

                //Termo De Abertura / Encerramento Diário/Razão
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = RELATORIOS_CONTABEIS_GUID,
                    GUIID = "546920B1-E449-448C-A5A8-8CFD3114A148",
                    ReportName = "Termo de Abertura - Diario/Razao",
                    ResourceFileName = "035_TermoAbertura_Contabil",
                    QueryNames = new List<string>()
                    {
                        "TermoAbertura"
                    }
                });

                #endregion
                //DPI
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = MAGNETICOS_ESPECIAIS_GUID,
                    GUIID = "B207E852-1473-4e7a-844A-5FFF27DCE28F",
                    ReportName = "DPI",
                    ResourceFileName = "017_DPI",
                    QueryNames = new List<string>()
                    {
                        "DPI"
                    },
                    Export = true,
                    ReportExportType = eReportExportType.TXT
                });

                // The annual statement layout is non-HANA only and has three queries, so it gets
                // six variables. Parceiros is also bound by the fiscal-checking book added next.
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = LIVRO_FISCAL_GUID,
                    GUIID = "4B3492AE-7BA7-4CAB-BDB1-111F23045383",
                    ReportName = "Relatório de Comprovante de Anual(IR, CSLL, PIS/COFINS)",
                    ResourceFileName = "067_RelatorioDeComprovanteDeAnual",
                    QueryNames = new List<string>()
                    {
                        "GetMovDCTF"
                        ,"Retencoes"
                        ,"Parceiros"
                    }
                });

                //Livro Conferência Fiscal
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = LIVRO_FISCAL_GUID,
                    GUIID = "046239AC-D598-48C3-8848-7F26B5BE7B1E",
                    ReportName = "Livro Conferência Fiscal",
                    ResourceFileName = "063_LivroConferenciaFiscal",
                    QueryNames = new List<string>()
                    {
                        "LivroFiscal",
                        "ResumoUF",
                        "ResumoCFOP",
                        "ResumoUFCFOP",
                        "ResumoCFOPAliq",
                        "Parceiros"
                    }
                });
            }
            else
            {
                //Livro Credito Presumido
                result.Add(new ReportResourceFile()
                {
                    FatherGUID = LIVRO_FISCAL_GUID,
                    GUIID = "0EB5470A-6BC1-4BA1-97CF-19F0DD83D71F",
                    ReportName = "Livro Fiscal Demonstrativo Credito Presumido",
                    ResourceFileName = "071_LivroFiscalDemonstrativoCreditoPresumido",
                    QueryNames = new List<string>()
                    {
                        "LivroCreditoPresumidoSaida"
                        , "LivroCreditoPresumidoEntrada"
                    }
                });
            }
            //Pis Cofins Receita Caixa
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "E5797316-1303-40D0-BCD7-B5AA0DDC182F",
                ReportName = "Livro Fiscal PIS COFINS - CAIXA",
                ResourceFileName = "060_LivroFiscaPisCofinsReceitaCaixa",
                QueryNames = new List<string>()
                {
                    "MovCaixa"
                }
            });
            //Declaração De Faturamento
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "1EEF20AA-0E7F-4C21-B17B-5B0185CDD7D7",
                ReportName = "Livro Declaração de Faturamento",
                ResourceFileName = "066_LivroDeclaracaoDeFaturamento",
                QueryNames = new List<string>()
                {
                    "LivroFaturamento"
                    ,"ResumoFaturamento"
                }
            });
            //Relatório de Producao
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "81BDA01E-3D55-4F7E-BCB7-DB20F2110E56",
                ReportName = "Controle de Produção - Modelo P3",
                ResourceFileName = "036_ControleProducaoP3",
                QueryNames = new List<string>()
                {
                    "LivroFiscal",
                }
            });
            //Relatório de Terceiros Recolhidos a Fonte
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "033F8BDC-FAB6-4E09-9C93-6CC247A39963",
                ReportName = "Relatório de Terceiros Retidos na Fonte",
                ResourceFileName = "068_ImpostosDeTerceirosRetidosNaFonte",
                QueryNames = new List<string>()
                {
                    "ImpostoRetido",
                    "ImpostoRetidoType"
                }
            });


            //Livro De Emitidos
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "1F18E05C-2142-419D-AEEA-66D839E23101",
                ReportName = "Relatório de Documentos Emitidos",
                ResourceFileName = "042_LivroDocEmitidos",
                QueryNames = new List<string>()
                {
                    "myLivroEmitidos"
                }
            });

            //Livro De Diferencial de Aliquota
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "EC6B5483-BEB5-42C5-AE66-2D24D874DF23",
                ReportName = "Demonstrativo de Diferencial de Alíquotas",
                ResourceFileName = "043_LivroDifAliquota",
                QueryNames = new List<string>()
                {
                    "myLivroDifAliquotas"
                }
            });

            //Livro De Diferencial de ICMS
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "92DBE8DA-220B-406B-9185-28ED91C6353E",
                ReportName = "Diferencial de Icms",
                ResourceFileName = "082_DiferencialICMS",
                QueryNames = new List<string>()
                {
                    "myLivroDifAliquotas"
                }
            });

            if (!result.Exists(x => x.GUIID == "EC6B5483-BEB5-42C5-AE66-2D24D874DF23"))
            result.Add(new ReportResourceFile()
            {
                FatherGUID = LIVRO_FISCAL_GUID,
                GUIID = "EC6B5483-BEB5-42C5-AE66-2D24D874DF23",
                ReportName = "Demonstrativo de Diferencial de Alíquotas",
                ResourceFileName = "043_LivroDifAliquota",
                QueryNames = new List<string>()
                {
                    "myLivroDifAliquotas"
                }
            });

            #region Pasta de Relatorios Financeiros
            // The financial reports entry is added here only for HANA, because the non-HANA block
            // above already added the same GUIID under the accounting folder. In both modes the
            // list therefore holds it once, with the same name, template and queries.
            if (UseHana)
            result.Add(new ReportResourceFile()
            {
                FatherGUID = RELATORIOS_CONTABEIS_GUID,
                GUIID = "F059DF25-8994-46cc-A0C0-3458DA4816AE",
                ReportName = "Relatorios Financeiros",
                ResourceFileName = "021_RelModeloFinanceiroCCProject",
                QueryNames = new List<string>()
                {
                   "RelFinanceiro"
                   , "ModeloFinanceiro"
                }
            });

            #endregion

            // The list is returned as built. GetReportLayoutList then makes one ReportLayout per
            // entry, doing one folder lookup and one template load per entry.
            return result;
        }

        #endregion

        #region Métodos Publicos
        /// <summary>
        /// Serve para adicionar os relatórios a tabela do Sistema
        /// </summary>
        public void Add()
        {
            //Verifica a existencia de Pastas padrão.
            SaveFiscalFolders();

            // This instance is used only to call SaveLines, and its own fields are not filled.
            ReportLayout lTableAdapter = DBTaxOne.CreateObject<ReportLayout>();

            // A new layout is built for every catalogue entry without looking at what is already
            // stored. GetReportLayout throws if an entry's folder cannot be found, which the
            // SaveFiscalFolders call above is there to prevent. Outside HANA, GetFile also throws
            // on a missing or ambiguous template, which aborts the whole Add before anything is
            // saved.
            var lNewTableAdapters = GetReportLayoutList(GetReportList());

            // All built layouts go to SaveLines in a single call. Unlike Update, nothing here
            // matches them against stored layouts by GUIDTag.
            lTableAdapter.SaveLines(lNewTableAdapters);
        }

        /// <summary>
        /// Serve para Atualizar os Relatórios 
        /// </summary>
        public void Update()
        {
            //Verifica a existencia de Pastas padrão.
            SaveFiscalFolders();

            // This instance is used only for the final SaveLines call.
            ReportLayout lTableAdapter = DBTaxOne.CreateObject<ReportLayout>();

            // The full catalogue is built first, with template streams already loaded. It is used
            // both to find the folders to read and to supply the values copied onto stored
            // layouts.
            var myListReports = GetReportLayoutList(GetReportList());

            // Grouping on Father and taking the keys yields each folder id once. Outside HANA the
            // catalogue spans Livros Fiscais, Relatórios Contábeis and Magnéticos Especiais,
            // giving three ids. On HANA, DPI is absent and only the first two remain.
            var myFathers = myListReports.GroupBy(myObj => myObj.Father).Select(g => g.Key).ToList();

            // Stored layouts are read only from these folders. A stored layout under any other
            // folder is never matched, even if its GUIDTag equals that of a catalogue entry.
            var myListDBRports = GetListByFathers(myFathers);

            // This list collects the stored layouts to update, followed by the new layouts that
            // have no stored counterpart.
            List<ReportLayout> myListForUpdate = new List<ReportLayout>();

            // These are the stored layouts whose GUIDTag, compared as text, equals that of some
            // built layout. Each one is a record that already exists and is refreshed in place
            // rather than replaced.
            var myForUpdate = myListDBRports.Where(myObj => myListReports.Exists(p => myObj.GUIDTag.ToString() == p.GUIDTag.ToString())).ToList();

            foreach (var item in myForUpdate)
            {
                // FillLines is called on each stored layout before its variables are touched.
                // SetReportLayout then works on the Variables collection as it stands after this
                // call.
                item.FillLines();
                // Find compares the Guid values directly. The filter above ensures a match exists,
                // and if two catalogue entries ever shared a GUIID, the first one in list order
                // would supply the values.
                SetReportLayout(item, myListReports.Find(p => p.GUIDTag == item.GUIDTag));
            }

            // The updated stored layouts come first in the list handed to SaveLines.
            myListForUpdate.AddRange(myForUpdate);

            // These are the built layouts whose GUIDTag is not among the stored ones: fresh
            // objects from GetReportLayout, passed on as they are. The query is lazy, but AddRange
            // on the next line enumerates it once, after myListDBRports is already complete.
            var myForSave = myListReports.Where(myObj => !myListDBRports.Exists(p => myObj.GUIDTag.ToString() == p.GUIDTag.ToString()));
            myListForUpdate.AddRange(myForSave);

            // Stored layouts that are absent from the catalogue are not in this list, so Update
            // neither changes nor removes them.
            lTableAdapter.SaveLines(myListForUpdate);
        }

        /// <summary>
        /// Loads every stored layout under each given folder id, one GetByFather call per id, and
        /// concatenates the results in id order. An empty id list gives an empty result.
        /// </summary>
        private List<ReportLayout> GetListByFathers(IEnumerable<int> myFathers)
        {
            // One instance serves all GetByFather calls, and the layouts it returns are what gets
            // collected.
            ReportLayout ReportLayout = DBTaxOne.CreateObject<ReportLayout>();

            List<ReportLayout> myResultReports = new List<ReportLayout>();

            foreach (int myFather in myFathers)
            {
                myResultReports.AddRange(ReportLayout.GetByFather(myFather, false));
            }

            return myResultReports;
        }

        public bool Remove()
        {
            return false;
        }
        #endregion

        #region Metodos Privados para Criação de Relatórios

        /// <summary>
        /// Serve Para Retornar os layouts de relatório com base nos arquivos de recurso
        /// </summary>
        /// <param name="pListParam">Lista de Parametros</param>
        /// <returns>Lista com os layouts de relatório</returns>
        private List<ReportLayout> GetReportLayoutList(IEnumerable<ReportResourceFile> pListParam)
        {
            // GetReportLayout is called once per entry, in order, and ToList forces all the calls
            // now. Every folder lookup and template load therefore happens before the caller
            // continues, and the first failure aborts the whole list.
            return pListParam.Select(GetReportLayout).ToList();
        }

        /// <summary>
        /// Serve para Retornar um TableAdapter 
        /// </summary>
        /// <param name="pReportResourceFile">Parametros</param>
        /// <returns>Layout de relatório</returns>
        private ReportLayout GetReportLayout(ReportResourceFile pReportResourceFile)
        {
            // This is a new, unsaved layout. Update uses it only as a source of values, while Add
            // saves it directly.
            ReportLayout lTableAdapter = DBTaxOne.CreateObject<ReportLayout>();

            lTableAdapter.Name = pReportResourceFile.ReportName;
            // The parent folder is found by a database lookup on the entry's FatherGUID, which
            // throws when the folder does not exist, and only the folder's ID is kept. Every entry
            // in GetReportList uses LIVRO_FISCAL_GUID, RELATORIOS_CONTABEIS_GUID or
            // MAGNETICOS_ESPECIAIS_GUID here, never OBRIGACOES_FISCAIS_GUID.
            lTableAdapter.Father = GetReportLayoutbyGUID(pReportResourceFile.FatherGUID).ID;
            // new Guid throws FormatException on a malformed GUIID string. This Guid is the key
            // that Update matches on.
            lTableAdapter.GUIDTag = new Guid(pReportResourceFile.GUIID);
            // This is null for every catalogue entry, since each one is created with the
            // constructor's default argument.
            lTableAdapter.DataBaseObject = pReportResourceFile.DataBaseObject;
            // Each query name gives two variables. For example, the Registro de Apuração ICMS P9
            // entry has two queries and gets four variables, while entries with an empty
            // QueryNames list get none.
            lTableAdapter.Variables = GetVariables(pReportResourceFile.QueryNames);
            // The embedded template bytes are loaded now, so each layout carries its own
            // MemoryStream. On HANA a missing template gives an empty stream rather than an error.
            lTableAdapter.ReportFile = GetFile(pReportResourceFile.ResourceFileName);
            // Every layout built here is marked FastReport, whatever its resource name.
            lTableAdapter.Manager = eManager.eFastReport;
            // Export settings are copied only when Export is true, which among the catalogue
            // entries holds only for DPI. Otherwise the layout keeps the Export and ExportType
            // values it was created with.
            if (pReportResourceFile.Export)
            {
                lTableAdapter.Export = pReportResourceFile.Export;
                lTableAdapter.ExportType = pReportResourceFile.ReportExportType;
            }

            return lTableAdapter;
        }

        /// <summary>
        /// Copies catalogue values onto a stored layout loaded in Update. Only Name,
        /// DataBaseObject, Variables and ReportFile are refreshed, while Father, GUIDTag, Manager,
        /// Export and ExportType keep their stored values. Changing those properties for an
        /// existing report in GetReportList therefore has no effect through Update.
        /// </summary>
        private void SetReportLayout(ReportLayout pReportLayout, ReportLayout pReportResourceFile)
        {
            pReportLayout.Name = pReportResourceFile.Name;
            pReportLayout.DataBaseObject = pReportResourceFile.DataBaseObject;
            // The stored record is marked Altered before it reaches SaveLines.
            pReportLayout.StateRecord = eState.Altered;

            // The old variables stay in the collection with state Deleted, and the new ones are
            // appended after them. For example, a stored layout with two variables refreshed from
            // an entry with three queries ends up holding two Deleted entries followed by six new
            // ones.
            pReportLayout.Variables.SetState(eState.Deleted);
            pReportLayout.Variables.AddRange(pReportResourceFile.Variables);

            // The built layout's stream object is assigned, not copied, so both layouts refer to
            // the same MemoryStream.
            pReportLayout.ReportFile = pReportResourceFile.ReportFile;
        }

        /// <summary>
        /// Serve Para retornar as variáveis de usuário e computador de cada query
        /// </summary>
        /// <param name="pQueryNames">Lista de Nomes de Querys</param>
        /// <returns>Uma Lista com as variáveis do relatório</returns>
        private List<ReportLayoutVariable> GetVariables(IEnumerable<string> pQueryNames)
        {
            // The result starts empty, so an empty QueryNames list yields no variables.
            List<ReportLayoutVariable> lReportLayoutVariables = new List<ReportLayoutVariable>();

            // ToList on a null sequence throws ArgumentNullException, so QueryNames must be set.
            // Every catalogue entry sets it, sometimes to an empty list.
            foreach (string myQueryName in pQueryNames.ToList())
            {
                // For each query, a USUARIO parameter bound to the user id comes first, then a
                // COMPUTADOR parameter bound to the computer. The Emitentes query, for example,
                // yields Emitentes/USUARIO/UserID followed by Emitentes/COMPUTADOR/Computer.
                lReportLayoutVariables.Add(GetReportLayoutVariable(myQueryName, UserNameParam, eReportLayoutVariable.UserID));
                lReportLayoutVariables.Add(GetReportLayoutVariable(myQueryName, ComputerNameParam, eReportLayoutVariable.Computer));
            }

            return lReportLayoutVariables;
        }

        /// <summary>
        /// Serve para retornar uma variável de relatório com base em alguns paramentros
        /// </summary>
        /// <param name="pQueryName">Nome Da Query a ser ligada ao relatório</param>
        /// <param name="pParamName">Nome do Parametro</param>
        /// <param name="pEnvName">Valor a ser usado</param>
        /// <returns>Uma variável de relatório</returns>
        private ReportLayoutVariable GetReportLayoutVariable(string pQueryName, string pParamName, eReportLayoutVariable pEnvName)
        {
            // Creates an unsaved variable that only links a query name, a parameter name and the
            // environment value to supply.
            ReportLayoutVariable lResult = DBTaxOne.CreateObject<ReportLayoutVariable>();

            lResult.ADOQueryName = pQueryName;
            lResult.ParamName = pParamName;
            lResult.EnvValue = pEnvName;

            return lResult;
        }

        /// <summary>
        /// Serve para Retornar um TableAdapter com base em um GuidTag
        /// </summary>
        /// <param name="pGUID">Guid da Tabela</param>
        /// <returns>Um TableADapter</returns>
        private ReportLayout GetReportLayoutbyGUID(string pGUID)
        {
            // Used for each report's parent folder. Unlike GetReportLayout(string, bool), it
            // always throws when nothing is found.
            ReportLayout lTableAdapter = DBTaxOne.CreateObject<ReportLayout>();

            // GetByGUIDTag's boolean result serves as the found flag. On success the instance
            // holds the loaded folder, whose ID the caller reads.
            if (!lTableAdapter.GetByGUIDTag(new Guid(pGUID)))
            {
                throw new Exception(string.Format("Não foi encontrado relatório com o GUIID [{0}]", pGUID));
            }

            return lTableAdapter;
        }
        #endregion

        #region Pastas

        /// <summary>
        /// Método para criar pastas raiz dos relatórios
        /// </summary>
        private void SaveFiscalFolders()
        {
            // Obrigações Fiscais is created first, as the root with Father 0. The three folders
            // after it take their Father from it through GetObsFiscalID, which throws if it is
            // missing, so this order must be kept.
            if (!ExitsReportLayout(OBRIGACOES_FISCAIS_GUID))
            {
                var lReportLayout = DBTaxOne.CreateObject<ReportLayout>();
                lReportLayout.Name = "Obrigações Fiscais";
                lReportLayout.Folder = true;
                lReportLayout.Father = 0;
                lReportLayout.GUIDTag = new Guid(OBRIGACOES_FISCAIS_GUID);
                // Each missing folder is added on its own here, before any report layout is built,
                // so that GetReportLayoutbyGUID can find it afterwards.
                lReportLayout.Add();
            }

            // Each remaining folder is created only when its GUID is absent. An existing folder is
            // left untouched even if its name or parent differ from the values written here.
            if (!ExitsReportLayout(RELATORIOS_CONTABEIS_GUID))
            {
                var lReportLayout = DBTaxOne.CreateObject<ReportLayout>();
                lReportLayout.Name = "Relatórios Contábeis";
                lReportLayout.Folder = true;
                // GetObsFiscalID does a fresh lookup for every missing child folder, so up to
                // three extra reads happen when all three are missing.
                lReportLayout.Father = GetObsFiscalID().ID;
                lReportLayout.GUIDTag = new Guid(RELATORIOS_CONTABEIS_GUID);
                lReportLayout.Add();
            }

            if (!ExitsReportLayout(LIVRO_FISCAL_GUID))
            {
                var lReportLayout = DBTaxOne.CreateObject<ReportLayout>();
                lReportLayout.Name = "Livros Fiscais";
                lReportLayout.Folder = true;
                lReportLayout.Father = GetObsFiscalID().ID;
                lReportLayout.GUIDTag = new Guid(LIVRO_FISCAL_GUID);
                lReportLayout.Add();
            }

            if (!ExitsReportLayout(MAGNETICOS_ESPECIAIS_GUID))
            {
                var lReportLayout = DBTaxOne.CreateObject<ReportLayout>();
                lReportLayout.Name = "Magneticos Especiais";
                lReportLayout.Folder = true;
                lReportLayout.Father = GetObsFiscalID().ID;
                lReportLayout.GUIDTag = new Guid(MAGNETICOS_ESPECIAIS_GUID);
                lReportLayout.Add();
            }
        }

        /// <summary>
        /// Serve para Retornar a pasta raiz Obrigações Fisacais
        /// </summary>
        /// <returns>Um TableADapter com a pasta do Obrigações Fisacais</returns>
        private ReportLayout GetObsFiscalID()
        {
            // Passing true makes the lookup throw instead of returning an unfound layout.
            return GetReportLayout(OBRIGACOES_FISCAIS_GUID, true);
        }

        /// <summary>
        /// Loads a layout by GUID tag. With bShowMessage false it returns the instance whether or
        /// not it was found, so callers check its ID, as ExitsReportLayout does.
        /// </summary>
        private ReportLayout GetReportLayout(string pGuid, bool bShowMessage)
        {
            ReportLayout lTableAdapter = DBTaxOne.CreateObject<ReportLayout>();

            // Because of the && order, the throw happens only when the lookup fails and
            // bShowMessage is true.
            if (!lTableAdapter.GetByGUIDTag(new Guid(pGuid)) && bShowMessage)
            {
                throw new Exception("Não encontrado relatório com o GUID " + pGuid);
            }

            return lTableAdapter;
        }

        private bool ExitsReportLayout(string pReportGuid)
        {
            // An ID of 0 is taken to mean that no stored layout has this GUID. This relies on a
            // failed lookup leaving ID at 0.
            return GetReportLayout(pReportGuid, false).ID != 0;
        }

        #endregion

        /// <summary>
        /// Serve para retornar a stream de Um Relatório
        /// </summary>
        /// <param name="pReportLayoutFileName">Nome do relatório</param>
        /// <returns>Mémoria stream do relatório</returns>
        public static MemoryStream GetFile(string pReportLayoutFileName)
        {
            string fileName = "";

            // A name whose second dot-separated part is not rpt gets .fr3 appended, with .Hana
            // before it on HANA, so 017_DPI becomes 017_DPI.fr3 or 017_DPI.Hana.fr3. A name like
            // X.rpt is used as is, or as X.rpt.Hana on HANA. No catalogue name contains a dot, so
            // every one takes the .fr3 form.
            if (IsFastReport(pReportLayoutFileName))
                fileName = Connection.Instance.IsHana ? pReportLayoutFileName + ".Hana.fr3" : pReportLayoutFileName + ".fr3";
            else
                fileName = (Connection.Instance.IsHana ? pReportLayoutFileName + ".Hana" : pReportLayoutFileName) ?? "";
            // Matching is by substring over all manifest resource names of this assembly, so any
            // namespace or folder prefix in front is accepted. The appended extension keeps the
            // HANA and non-HANA variants apart, because X.fr3 does not occur inside X.Hana.fr3.
            var lResourceName = Assembly.GetExecutingAssembly().GetManifestResourceNames().Where(c => c.Contains(fileName)).ToList();

            // When nothing matches, HANA gets an empty stream, which then becomes the layout's
            // ReportFile. Other databases get an exception that names the requested file.
            if (lResourceName.Count == 0)
            {
                if (Connection.Instance.IsHana)
                    return new MemoryStream();
                throw new Exception("Não encontrado o arquivo de recurso o com o nome [" + pReportLayoutFileName + "]");
            }

            // More than one match is rejected, so no resource name may occur inside another. For
            // example, if both A.fr3 and BA.fr3 were embedded, a request for A would find two
            // matches and throw.
            if(lResourceName.Count > 1)
            {
                throw new Exception($"Foi encontrado {lResourceName.Count} arquivos de recurso com o nome [{pReportLayoutFileName}]");
            }

            // Opens the single matching resource by its full manifest name.
            var myAssembly = Assembly.GetExecutingAssembly().GetManifestResourceStream(lResourceName[0].ToString(CultureInfo.InvariantCulture));

            // The whole resource is read into a byte array, using its long Length converted with
            // To<int>. That array is wrapped in a new MemoryStream positioned at the start.
            return new MemoryStream(new BinaryReader(myAssembly).ReadBytes(myAssembly.Length.To<int>()));
        }

        /// <summary>
        /// Returns false only when the name's second dot-separated part is exactly rpt, compared
        /// case-sensitively. So a.rpt gives false, while a.b.rpt, a.RPT and a name with no dot all
        /// give true.
        /// </summary>
        private static bool IsFastReport(string pReportLayoutFileName)
        {
            var parts = pReportLayoutFileName.Split('.');
            return (parts.Length > 1 && parts[1].Equals("rpt")) ? false : true;
        }

        #region Classes Internas
        /// <summary>
        /// Classe que ajudará na configuração dos Relatórios
        /// </summary>
        private class ReportResourceFile
        {
            /// <summary>
            /// dataBaseObject is optional and defaults to null. This constructor is the only way to
            /// set DataBaseObject, whose setter is private.
            /// </summary>
            public ReportResourceFile(string dataBaseObject = null)
            {
                DataBaseObject = dataBaseObject;
            }

            /// <summary>
            /// GUID da pasta no qual o relatório pertence
            /// </summary>
            public string FatherGUID { get; set; }

            /// <summary>
            /// GUID do relatório
            /// </summary>
            public string GUIID { get; set; }

            /// <summary>
            /// Nome do Relatório
            /// </summary>
            public string ReportName { get; set; }

            /// <summary>
            /// Nome do Resources do Relatório para inserção
            /// </summary>
            public string ResourceFileName { get; set; }

            /// <summary>
            /// Lista de Querys associadas a esse relatório
            /// </summary>
            public List<string> QueryNames { get; set; }

            public string DataBaseObject { get; private set; }

            /// <summary>
            /// GetReportLayout reads this flag, and copies ReportExportType along with it, only
            /// when it is true.
            /// </summary>
            public bool Export { get; set; }

            public eReportExportType ReportExportType { get; set; }
        }
        #endregion
    }
}
