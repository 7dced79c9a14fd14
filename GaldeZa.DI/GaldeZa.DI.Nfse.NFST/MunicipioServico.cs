/*
 * Keeps a database table of municipalities for service invoices (NFS-e) in step with a fixed set
 * of rows, where each row holds a name, state, IBGE code, a Padrao string such as GINFES, three
 * credential flags, IdFiscal and IsInvent. The constructor hooks a handler onto the base class's
 * before-load event, and that handler runs a fixed sequence of steps. The Criar methods and
 * AdicionarNovosMunicipios insert a row only when no row with its IBGE code exists,
 * RemoverMunicipioSaoJoseDosPinhais deletes one row, and RemoverMunicipiosInutilizados deletes
 * every row whose code is on a list. ObterRegistro is the shared lookup by IBGE code behind these
 * checks. Once a row is present, its insert step does nothing, but the São José dos Pinhais row is
 * deleted and then recreated on each run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.Properties;
using GaldeZa.Infra;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Nfse.NFST
{
    public partial class MunicipioServico : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the long argument list (Int32, 11, 0, true, true); every
        /// other field uses a shorter overload taking either a DbType or a single number.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11,
            0, true, true);

        /// <summary>
        /// Text columns pass a number instead of a DbType: Municipio and Padrao pass 200, UF passes
        /// 10.
        /// </summary>
        private readonly TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio,
            FieldsDescription.Municipio, 200);

        private readonly TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 10);

        /// <summary>
        /// CodigoIbge holds the IBGE municipality code as Int32; every lookup and removal in this
        /// class matches on this column alone, never on the name.
        /// </summary>
        private readonly TableAdapterField m_CodigoIbge = new TableAdapterField(FieldsName.CodigoIbge,
            FieldsDescription.CodigoIbge, DbType.Int32);

        private readonly TableAdapterField m_Padrao = new TableAdapterField(FieldsName.Padrao,
            FieldsDescription.Padrao, 200);

        /// <summary>
        /// In every row seeded here ExigeCertificado is true; ExigeLogin and ExigeSenha are false
        /// except for São João da Barra (both true) and Uberlândia (ExigeSenha only).
        /// </summary>
        private readonly TableAdapterField m_ExigeCertificado = new TableAdapterField(FieldsName.ExigeCertificado,
            FieldsDescription.ExigeCertificado, DbType.Boolean);

        private readonly TableAdapterField m_ExigeLogin = new TableAdapterField(FieldsName.ExigeLogin,
            FieldsDescription.ExigeLogin, DbType.Boolean);

        private readonly TableAdapterField m_ExigeSenha = new TableAdapterField(FieldsName.ExigeSenha,
            FieldsDescription.ExigeSenha, DbType.Boolean);

        /// <summary>
        /// IdFiscal and IsInvent are 1 and false in the seeded rows except Bauru (0, true) and
        /// Brasília (2, true).
        /// </summary>
        private readonly TableAdapterField m_IdFiscal = new TableAdapterField(FieldsName.IdFiscal,
            FieldsDescription.IdFiscal, DbType.Int32);

        private readonly TableAdapterField m_IsInvent = new TableAdapterField(FieldsName.IsInvent,
            FieldsDescription.IsInvent, DbType.Boolean);

        /// <summary>
        /// Passes Definition.TableName and false to the base constructor, then subscribes the
        /// handlers, so every instance carries the seeding handler.
        /// </summary>
        public MunicipioServico() : base(Definition.TableName, false)
        {
            OnAfterCreate += MunicipioServico_OnAfterCreate;
            InicialValue = true;
            // Attaches the seeding handler to OnBeforeLoadValues, so the inserts and deletes below
            // run each time the base raises that event, ahead of the load.
            OnBeforeLoadValues += MunicipioServico_OnAfterLoadValues;
        }
        /// <summary>
        /// Runs the seeding steps in a fixed order; each step checks the database itself, so
        /// nothing is carried between runs. Order matters for IBGE 4125506:
        /// RemoverMunicipioSaoJoseDosPinhais deletes the stored row first, then
        /// AdicionarNovosMunicipios finds none and inserts a fresh one with Padrao DEVEL. Every
        /// step except RemoverMunicipiosInutilizados swallows its own exceptions, so one failing
        /// insert does not stop the others.
        /// </summary>
        private void MunicipioServico_OnAfterLoadValues(object sender, TableAdapterEventArgs e)
        {
            
            // Bauru and Brasília are seeded first, each by its own method rather than through the
            // list in AdicionarNovosMunicipios.
            CriarMunicipioBauruSp();
            
            CriarMunicipioBrasiliaDf();

            CriarMunicipioSaoBernardoDoCampo();

            CriarMunicipioGuarulhos();
            
            CriarMunicipioPousoAlegreMg();

            CriarMunicipioSantosSp();

            // Must stay before AdicionarNovosMunicipios: the delete here and the insert there
            // together replace the 4125506 row on each run.
            RemoverMunicipioSaoJoseDosPinhais();
            
            CriarMunicipioMaceioAl();

            AdicionarNovosMunicipios();
            
            // Runs after every insert; none of the codes inserted above is on its list, so rows
            // just added are not removed again.
            RemoverMunicipiosInutilizados();
        }
    
        /// <summary>
        /// Deletes every stored row whose CodigoIbge appears in municipiosRemover. Matching uses
        /// the code alone, so the names in the tuples are never read, and the two Canoinhas
        /// entries, both 4203808, act as one (74 entries, 73 distinct codes). It has no try/catch,
        /// so an exception here propagates out of the event handler.
        /// </summary>
        private void RemoverMunicipiosInutilizados()
        {
            var municipiosRemover = new List<(string municipio, Int32 ibge)>()
            {
                (municipio: "Aparecida do Rio Doce" , ibge: 5201454),
                (municipio: "Aporé" , ibge: 5201504),
                (municipio: "Apucarana" , ibge: 4101408),
                (municipio: "Arapoti" , ibge: 4101606),
                (municipio: "Arvoredo" , ibge: 4201653),
                (municipio: "Barra do Corda" , ibge: 2101608),
                (municipio: "Biguaçu" , ibge: 4202305),
                (municipio: "Campo Limpo Paulista" , ibge: 3509601),
                (municipio: "Campos Altos" , ibge: 3111507),
                (municipio: "Canoas" , ibge: 4304606),
                (municipio: "Canoinhas" , ibge: 4203808),
                (municipio: "Canoinhas (duplicado)" , ibge: 4203808),
                (municipio: "Carmo do Cajuru" , ibge: 3114204),
                (municipio: "Casa Nova" , ibge: 2907202),
                (municipio: "Castanhal" , ibge: 1502400),
                (municipio: "Catu" , ibge: 2907509),
                (municipio: "Clevelândia" , ibge: 4105706),
                (municipio: "Colorado" , ibge: 4105904),
                (municipio: "Correntina" , ibge: 2909307),
                (municipio: "Coruripe" , ibge: 2702306),
                (municipio: "Cosmópolis" , ibge: 3512803),
                (municipio: "Edealina" , ibge: 5207352),
                (municipio: "Engenheiro Beltrão" , ibge: 4107504),
                (municipio: "Floriano" , ibge: 2203909),
                (municipio: "Garopaba" , ibge: 4205704),
                (municipio: "Grajau" , ibge: 2104800),
                (municipio: "Gramado" , ibge: 4309100),
                (municipio: "Gravatal" , ibge: 4206207),
                (municipio: "Guarapuava" , ibge: 4109401),
                (municipio: "Guarujá do Sul" , ibge: 4206603),
                (municipio: "Iporã" , ibge: 4110607),
                (municipio: "Itá" , ibge: 4208005),
                (municipio: "Itaitinga" , ibge: 2306256),
                (municipio: "Juara" , ibge: 5105101),
                (municipio: "Juranda" , ibge: 4112959),
                (municipio: "Lacerdópolis" , ibge: 4209201),
                (municipio: "Luiz Alves" , ibge: 4210001),
                (municipio: "Magé" , ibge: 3302502),
                (municipio: "Marmeleiro" , ibge: 4115408),
                (municipio: "Mococa" , ibge: 3530508),
                (municipio: "Mongaguá" , ibge: 3531100),
                (municipio: "Morro da Fumaça" , ibge: 4211207),
                (municipio: "Nobres" , ibge: 5105903),
                (municipio: "Nova Erechim" , ibge: 4211405),
                (municipio: "Novo Hamburgo" , ibge: 4313409),
                (municipio: "Paraguaçu" , ibge: 3147204),
                (municipio: "Paranatinga" , ibge: 5106307),
                (municipio: "Paranavaí" , ibge: 4118402),
                (municipio: "Pato Bragado" , ibge: 4118451),
                (municipio: "Penha" , ibge: 4212502),
                (municipio: "Praia Grande" , ibge: 3541000),
                (municipio: "Presidente Castelo Branco" , ibge: 4120408),
                (municipio: "Presidente Dutra" , ibge: 2109106),
                (municipio: "Quatro Barras" , ibge: 4120804),
                (municipio: "Rondonópolis" , ibge: 5107602),
                (municipio: "Salgueiro" , ibge: 2612208),
                (municipio: "Salto de Pirapora" , ibge: 3545308),
                (municipio: "Salto Grande" , ibge: 3545407),
                (municipio: "Santa Helena" , ibge: 4215554),
                (municipio: "Santa Rosa de Lima" , ibge: 4215604),
                (municipio: "Santo Antônio da Platina" , ibge: 4124103),
                (municipio: "Santo Antônio do Monte" , ibge: 3160405),
                (municipio: "São Carlos" , ibge: 4216008),
                (municipio: "São Félix do Araguaia" , ibge: 5107859),
                (municipio: "São Gotardo" , ibge: 3162104),
                (municipio: "São João do Itaperiú" , ibge: 4216354),
                (municipio: "São José" , ibge: 4216602),
                (municipio: "Serra Alta" , ibge: 4217550),
                (municipio: "Serrana" , ibge: 3551504),
                (municipio: "Tijucas" , ibge: 4218004),
                (municipio: "Tijucas do Sul" , ibge: 4127601),
                (municipio: "Treze Tílias" , ibge: 4218509),
                (municipio: "Valença" , ibge: 3306107),
                (municipio: "Zortéa" , ibge: 4219853),

            };
            // Loads all rows and filters in memory; for each row, Exists scans the whole list, so
            // the work grows with row count times list length.
            var d = DBGaldeZa.GetAll<MunicipioServico>();
            // Example: a stored row with CodigoIbge 4304606 stays in d and is removed; one with
            // 3548500 (Santos) drops out of d and stays in the table.
            d = d.Where(c => municipiosRemover.Exists(x => x.ibge == c.CodigoIbge)).ToList();

            // Stops when IsEmpty reports no matches, which also covers an empty table.
            if (d.IsEmpty()) return;
            
            // Each matched row is deleted through its own Remove call.
            d.ForEach(c => { c.Remove(); });
        }
        
        /// <summary>
        /// Inserts each listed municipality that has no row yet, taking its column values from the
        /// matching switch case. The whole loop sits in one try with an empty catch, so the first
        /// exception silently ends the method and codes later in the list are not attempted on that
        /// run; since existing rows are skipped, those can be inserted on a later run.
        /// </summary>
        private void AdicionarNovosMunicipios()
        {
            try
            {
                // Each of these 17 codes has a case below; a code added here without a case would
                // create an object but never reach Add.
                List<Int32> municipios = new List<Int32>()
                {
                    3118601,3170107,3170206,2304400,4202008,3106705,3305000,3162955,3149309,4209102,3524709,3201308,
                    3547304,5208707,4125506,1301852,2908507
                 };

                foreach (var municipio in municipios)
                {
                    // Skips codes already stored, which keeps repeated runs from adding
                    // duplicates.
                    if (VerificarSeJaExisteMunicipio(municipio)) continue;
                    // A fresh object per code; the case fills every column except Id and then
                    // calls Add.
                    var municipioServico =  DBGaldeZa.CreateObject<MunicipioServico>();
                    // Case order differs from list order; only the code value selects the branch.
                    switch (municipio)
                    {
                        case 3118601:
                            municipioServico.Municipio= "Contagem";
                            municipioServico.UF = "MG";
                            municipioServico.CodigoIbge = 3118601;
                            municipioServico.Padrao = "GINFES";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            municipioServico.ExigeSenha = false;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        case 3170107:
                            municipioServico.Municipio= "Uberaba";
                            municipioServico.UF = "MG";
                            municipioServico.CodigoIbge = 3170107 ;
                            municipioServico.Padrao = "WEBISS20";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            municipioServico.ExigeSenha = false;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        case 3170206:
                            municipioServico.Municipio = "Uberlândia";
                            municipioServico.UF = "MG";
                            municipioServico.CodigoIbge = 3170206;
                            municipioServico.Padrao = "SEMFAZONLINE";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            // Uberlândia is the only seeded row with ExigeSenha true and
                            // ExigeLogin false.
                            municipioServico.ExigeSenha = true;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        case 4202008:
                            municipioServico.Municipio= "Balneário Camboriu";
                            municipioServico.UF = "SC";
                            municipioServico.CodigoIbge = 4202008;
                            municipioServico.Padrao = "PUBLICA";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            municipioServico.ExigeSenha = false;
                            municipioServico.IdFiscal =  1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        case 2304400:
                            municipioServico.Municipio = "Fortaleza";
                            municipioServico.UF = "CE";
                            municipioServico.CodigoIbge = 2304400;
                            municipioServico.Padrao = "GINFES";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            municipioServico.ExigeSenha = false;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        case 3106705:
                            municipioServico.Municipio = "Betim";
                            municipioServico.UF = "MG";
                            municipioServico.CodigoIbge = 3106705;
                            municipioServico.Padrao = "GINFES";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            municipioServico.ExigeSenha = false;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        case 3305000:
                            municipioServico.Municipio = "São João da Barra";
                            municipioServico.UF = "RJ";
                            municipioServico.CodigoIbge = 3305000;
                            municipioServico.Padrao = "FIORILLI";
                            municipioServico.ExigeCertificado = true;
                            // São João da Barra is the only seeded row with all three credential
                            // flags true.
                            municipioServico.ExigeLogin = true;
                            municipioServico.ExigeSenha = true;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        case 3162955:
                            municipioServico.Municipio = "São José da Lapa";
                            municipioServico.UF = "MG";
                            municipioServico.CodigoIbge = 3162955;
                            municipioServico.Padrao = "GOVDIGITAL";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            municipioServico.ExigeSenha = false;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        case 3149309:
                            municipioServico.Municipio = "Pedro Leopoldo";
                            municipioServico.UF = "MG";
                            municipioServico.CodigoIbge = 3149309;
                            municipioServico.Padrao = "GOVDIGITAL";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            municipioServico.ExigeSenha = false;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        case 4209102:
                            municipioServico.Municipio = "Joinville";
                            municipioServico.UF = "SC";
                            municipioServico.CodigoIbge = 4209102;
                            municipioServico.Padrao = "PUBLICA";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            municipioServico.ExigeSenha = false;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        case 3524709:
                            municipioServico.Municipio = "Jaguariúna";
                            municipioServico.UF = "SP";
                            municipioServico.CodigoIbge = 3524709;
                            municipioServico.Padrao = "GOVDIGITAL";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            municipioServico.ExigeSenha = false;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        case 3201308:
                            municipioServico.Municipio = "Cariacica";
                            municipioServico.UF = "ES";
                            municipioServico.CodigoIbge = 3201308;
                            municipioServico.Padrao = "SIL20";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            municipioServico.ExigeSenha = false;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        case 3547304:
                            municipioServico.Municipio = "Santana de Parnaíba";
                            municipioServico.UF = "SP";
                            municipioServico.CodigoIbge = 3547304;
                            municipioServico.Padrao = "SIMPLISS20";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            municipioServico.ExigeSenha = false;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        case 5208707:
                            municipioServico.Municipio = "Goiânia";
                            municipioServico.UF = "GO";
                            municipioServico.CodigoIbge = 5208707;
                            municipioServico.Padrao = "ISSNETONLINE20";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            municipioServico.ExigeSenha = false;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        // Because RemoverMunicipioSaoJoseDosPinhais runs just before, this case
                        // inserts again on every run whenever that delete succeeded.
                        case 4125506:
                            municipioServico.Municipio = "São José dos Pinhais";
                            municipioServico.UF = "PR";
                            municipioServico.CodigoIbge = 4125506;
                            municipioServico.Padrao = "DEVEL";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            municipioServico.ExigeSenha = false;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        case 1301852:
                            municipioServico.Municipio = "Iranduba";
                            municipioServico.UF = "AM";
                            municipioServico.CodigoIbge = 1301852;
                            municipioServico.Padrao = "BETHA20";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            municipioServico.ExigeSenha = false;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
                        case 2908507:
                            municipioServico.Municipio = "Conceição do Jacuípe";
                            municipioServico.UF = "BA";
                            municipioServico.CodigoIbge = 2908507;
                            municipioServico.Padrao = "FISCO20";
                            municipioServico.ExigeCertificado = true;
                            municipioServico.ExigeLogin = false;
                            municipioServico.ExigeSenha = false;
                            municipioServico.IdFiscal = 1;
                            municipioServico.IsInvent = false;
                            municipioServico.Add();
                            break;
             
                    }
                }
            }
            catch (Exception) { }


        }

        /// <summary>
        /// Returns true when ObterRegistro finds one or more rows with this code; duplicate rows
        /// also count as existing.
        /// </summary>
        private Boolean VerificarSeJaExisteMunicipio(Int32 ibge)
        {
            if (ObterRegistro(ibge).Any())
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Inserts Maceió (2704302) only when no row has that code, with the same values as the
        /// GINFES cases in AdicionarNovosMunicipios. The empty catch ignores a failed lookup or
        /// insert, and the handler moves on to the next step.
        /// </summary>
        private void CriarMunicipioMaceioAl()
        {
            try
            {
                // A single matching row is enough to skip the insert.
                if (ObterRegistro(2704302).Any()) return;
                var municipioServico =  DBGaldeZa.CreateObject<MunicipioServico>();
                municipioServico.Municipio = "Maceió";
                municipioServico.UF = "AL";
                municipioServico.CodigoIbge = 2704302;
                municipioServico.Padrao = "GINFES";
                municipioServico.ExigeCertificado = true;
                municipioServico.ExigeLogin = false;
                municipioServico.ExigeSenha = false;
                municipioServico.IdFiscal = 1;
                municipioServico.IsInvent = false;
                municipioServico.Add();
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// Santos (3548500) follows the same check-then-insert pattern, with GINFES and IdFiscal 1.
        /// </summary>
        private void CriarMunicipioSantosSp()
        {
            try
            {
                if (ObterRegistro(3548500).Any()) return;
                var municipioServico =  DBGaldeZa.CreateObject<MunicipioServico>();
                municipioServico.Municipio = "Santos";
                municipioServico.UF = "SP";
                municipioServico.CodigoIbge = 3548500;
                municipioServico.Padrao = "GINFES";
                municipioServico.ExigeCertificado = true;
                municipioServico.ExigeLogin = false;
                municipioServico.ExigeSenha = false;
                municipioServico.IdFiscal = 1;
                municipioServico.IsInvent = false;
                municipioServico.Add();
            }
            catch (Exception)
            {
                
            }
        }
        
 /// <summary>
 /// Pouso Alegre (3152501) is the only seeded row with Padrao SIGCORP.
 /// </summary>
 private void CriarMunicipioPousoAlegreMg()
        {
            try
            {
                if (ObterRegistro(3152501).Any()) return;
                var municipioServico =  DBGaldeZa.CreateObject<MunicipioServico>();
                municipioServico.Municipio = "Pouso Alegre";
                municipioServico.UF = "MG";
                municipioServico.CodigoIbge = 3152501;
                municipioServico.Padrao = "SIGCORP";
                municipioServico.ExigeCertificado = true;
                municipioServico.ExigeLogin = false;
                municipioServico.ExigeSenha = false;
                municipioServico.IdFiscal = 1;
                municipioServico.IsInvent = false;
                municipioServico.Add();
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// São Bernardo do Campo (3548708), same check-then-insert pattern with GINFES.
        /// </summary>
        private void CriarMunicipioSaoBernardoDoCampo()
        {
            try
            {
                if (ObterRegistro(3548708).Any()) return;
                var municipioServico =  DBGaldeZa.CreateObject<MunicipioServico>();
                municipioServico.Municipio = "São Bernardo do Campo";
                municipioServico.UF = "SP";
                municipioServico.CodigoIbge = 3548708;
                municipioServico.Padrao = "GINFES";
                municipioServico.ExigeCertificado = true;
                municipioServico.ExigeLogin = false;
                municipioServico.ExigeSenha = false;
                municipioServico.IdFiscal = 1;
                municipioServico.IsInvent = false;
                municipioServico.Add();
            }
            catch (Exception)
            {
                
            }
        }
         /// <summary>
         /// Guarulhos (3518800), same check-then-insert pattern with GINFES.
         /// </summary>
         private void CriarMunicipioGuarulhos()
        {
            try
            {
                if (ObterRegistro(3518800).Any()) return;
                var municipioServico =  DBGaldeZa.CreateObject<MunicipioServico>();
                municipioServico.Municipio = "Guarulhos";
                municipioServico.UF = "SP";
                municipioServico.CodigoIbge = 3518800;
                municipioServico.Padrao = "GINFES";
                municipioServico.ExigeCertificado = true;
                municipioServico.ExigeLogin = false;
                municipioServico.ExigeSenha = false;
                municipioServico.IdFiscal = 1;
                municipioServico.IsInvent = false;
                municipioServico.Add();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Deletes the first row found with code 4125506, if any. If several rows share the code,
        /// only one goes per run, and AdicionarNovosMunicipios then sees the rest and does not
        /// insert.
        /// </summary>
        private void RemoverMunicipioSaoJoseDosPinhais()
        {
            try
            {
                // The null-conditional covers a null list from ObterRegistro and FirstOrDefault
                // yields null on an empty one; both end at the return below.
                var municipioServico = ObterRegistro(4125506)?.FirstOrDefault();
                if (municipioServico == null) return;
                municipioServico.Remove();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Bauru (3506003) differs from the other seeded rows with IdFiscal 0 and IsInvent true; it
        /// shares Padrao SIL20 with Cariacica.
        /// </summary>
        private void CriarMunicipioBauruSp()
        {
            try
            {
                if (ObterRegistro(3506003).Any()) return;
                var municipioServico =  DBGaldeZa.CreateObject<MunicipioServico>();
                municipioServico.Municipio = "Bauru";
                municipioServico.UF = "SP";
                municipioServico.CodigoIbge = 3506003;
                municipioServico.Padrao = "SIL20";
                municipioServico.ExigeCertificado = true;
                municipioServico.ExigeLogin = false;
                municipioServico.ExigeSenha = false;
                municipioServico.IdFiscal = 0;
                municipioServico.IsInvent = true;
                municipioServico.Add();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Brasília (5300108) is seeded with IdFiscal 2 and IsInvent true, and with Padrao
        /// ISSNETONLINE, while Goiânia uses ISSNETONLINE20.
        /// </summary>
        private void CriarMunicipioBrasiliaDf()
        {
            try
            {
                if (ObterRegistro(5300108).Any()) return;
                var municipioServico =  DBGaldeZa.CreateObject<MunicipioServico>();
                municipioServico.Municipio = "Brasília";
                municipioServico.UF = "DF";
                municipioServico.CodigoIbge = 5300108;
                municipioServico.Padrao = "ISSNETONLINE";
                municipioServico.ExigeCertificado = true;
                municipioServico.ExigeLogin = false;
                municipioServico.ExigeSenha = false;
                municipioServico.IdFiscal = 2;
                municipioServico.IsInvent = true;
                municipioServico.Add();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Returns the rows whose CodigoIbge matches the argument. A new MunicipioServico serves
        /// only as the query source; the TableQuery gets one QueryParam binding the CodigoIbge
        /// column to the code, and FillCollection's result is copied into a List. Every
        /// check-before-insert and the São José dos Pinhais removal go through here, so a change to
        /// this filter changes all of them.
        /// </summary>
        private List<MunicipioServico> ObterRegistro(Int32 codigoIbge)
        {
            var tableAdapterSource = DBGaldeZa.CreateObject<MunicipioServico>();
            var tableQuery = new TableQuery(tableAdapterSource, false);
            tableQuery.Where.Add(new QueryParam(tableAdapterSource.Collumns[FieldsName.CodigoIbge], codigoIbge));
            return tableAdapterSource.FillCollection<MunicipioServico>(tableQuery).ToList();
        }
        /// <summary>
        /// Runs the parameterless constructor first, so the table binding and event subscriptions
        /// exist, then CopyBy takes its values from the given instance.
        /// </summary>
        public MunicipioServico(MunicipioServico municipioServico) : this()
        {
            base.CopyBy(municipioServico);
        }
        
        
    }
}
