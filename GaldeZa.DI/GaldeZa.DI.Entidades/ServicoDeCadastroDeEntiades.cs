/*
 * Builds and registers Entidade records from two sources: a CNPJ lookup through the BrasilAPI
 * company web service, and the enabled business places of a company database. The lookup path
 * wraps a new unsaved Entidade and its partners' names in an EntidadeDaReceita. The company path
 * returns unsaved Entidade objects with address, tax ids and CNAE code copied from each branch.
 * CadastrarEntidade then saves an entity inside a transaction, giving it the next ID after the
 * highest stored one; one overload first saves its responsaveis and the link rows.
 */
using Obberel.DI;
using Obberel.DI.B1.Administrations;
using Ninject;
using ReceitaNet.Servicos;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades.Assistente;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Entidades
{
    public class ServicoDeCadastroDeEntiades
    {
        /// <summary>
        /// The CNPJ is sent without formatting. A null reply yields a result marked Inválida with
        /// an empty entity and Responsaveis left unset; otherwise the result is marked Válida and
        /// copies CNPJ and NomeFantasia from the built entity.
        /// </summary>
        public EntidadeDaReceita ObterEntidade(CnpjDeConsulta empresa, bool isCloud, string companyDb)
        {
            var respList = new List<Responsavel>();
            
            var servicoEmpresa = new ServicoEmpresa(ReceitaNet.Dominio.Empresas.WebServiceEmpresaEnum.BrasilAPI);
            var empresaReceita = servicoEmpresa.ObterDadosEmpresa(empresa.CNPJ.RemoverFormatacao());
            if (empresaReceita == null)
            {
                return new EntidadeDaReceita
                {
                    CNPJ = empresa.CNPJ,
                    NomeFantasia = string.Empty,
                    Entidade = DBGaldeZa.CreateObject<Entidade>(),
                    Situacao = "Inválida",
                    Mensagem = "Empresa não encotrada"
                };
            }

            var entidade = ObterEntidade(empresaReceita, isCloud, companyDb);
            // respList starts empty, so the result holds one Responsavel per partner, in reply
            // order.
            var responsaveis = ObterResponsaveis(empresaReceita, respList);
            return new EntidadeDaReceita
            {
                CNPJ = entidade.CNPJ,
                NomeFantasia = entidade.NomeFantasia,
                Entidade = entidade,
                Responsaveis = responsaveis,
                Situacao = "Válida",
                Mensagem = "Empresa Encontrada"
            };
        }

        /// <summary>
        /// Only each partner's name is copied. NaoValidarInclusao is set on every one before it is
        /// appended to the list passed in, and that same list is returned.
        /// </summary>
        private List<Responsavel> ObterResponsaveis(ReceitaNet.Dominio.Empresas.Empresa empresaReceita, List<Responsavel> respList)
        {
            foreach (var responsavel in empresaReceita.SociosEmpresas)
            {
                var resp = DBGaldeZa.CreateObject<Responsavel>();
                resp.NaoValidarInclusao = true;
                resp.Nome = responsavel.Nome;
                
                respList.Add(resp);
            }

            return respList;
        }
        private Entidade ObterEntidade(ReceitaNet.Dominio.Empresas.Empresa empresaReceita, bool isCloud, string companyDb)
        {
            var ent = DBGaldeZa.CreateObject<Entidade>();

            ent.CNPJ = empresaReceita.CNPJ;
            ent.RazaoSocial = empresaReceita.RazaoSocial.MaxLength(60);
            // NomeFantasia falls back to RazaoSocial when Fantasia is null or empty, and both go
            // through the same MaxLength(60) call.
            ent.NomeFantasia = string.IsNullOrEmpty(empresaReceita.Fantasia) ? empresaReceita.RazaoSocial.MaxLength(60) : empresaReceita.Fantasia.MaxLength(60);
            ent.Pais = "BR";
            ent.UF = empresaReceita.UF;
            ent.Bairro = empresaReceita.Bairro;
            ent.CEP = empresaReceita.CEP;
            ent.Endereco = empresaReceita.Logradouro;
            ent.Complemento = empresaReceita.Complemento;
            ent.Fone = empresaReceita.Telefone;
            ent.Email = empresaReceita.Email;

            ent.CompanyDb = companyDb;
            ent.IsCloud = isCloud;

            // Each new entity starts with the default tax categories from GetDefaultNfTaxId,
            // appended to its CategoriaImpostos.
            var listaCategoriaImposto = EntidadeCategoriaImposto.GetDefaultNfTaxId();
            ent.CategoriaImpostos.AddRange(listaCategoriaImposto);

            return ent;
        }

        /// <summary>
        /// Precondition: empresa.Responsaveis must not be null. Everything runs in one transaction
        /// that is completed only after the entity is added, so an exception earlier leaves the
        /// transaction uncompleted.
        /// </summary>
        public void CadastrarEntidade(EntidadeDaReceita empresa)
        {
            var entidade = empresa.Entidade;

            using (var trans = TransManager.GetTrans("default",true))
            {
                int MaxId = 0;

                var entidadeDb = DBGaldeZa.GetAll<Entidade>();

                if (entidadeDb.Any())
                {
                    // The new ID is the highest stored ID plus one, or 1 on an empty table; for
                    // example, stored IDs 2, 5 and 9 give 10.
                    MaxId = entidadeDb.Select(c => c.ID).Max();
                }

                if (empresa.Responsaveis.Any())
                {
                    // Responsaveis are added before the link rows are built, because each link
                    // reads resp.ID.
                    this.AddResponsavel(empresa.Responsaveis);
                }

                // Set before the loop because every EntidadeResponsavel row references this ID,
                // even though the entity itself is added only afterwards.
                entidade.ID = MaxId + 1;
                foreach(Responsavel resp in empresa.Responsaveis)
                {
                    var entidadeResponsavel = DBGaldeZa.CreateObject<EntidadeResponsavel>();

                    entidadeResponsavel.Entidade = entidade.ID;
                    entidadeResponsavel.Responsavel = resp.ID;
                    entidadeResponsavel.Add();
                }
                
                entidade.CadastroPorAssistente = true;
                entidade.Add();
                trans.Complete();
            }
        }

        public void CadastrarEntidade(Entidade entidade)
        {
            using (TransManager trans = TransManager.GetTrans("default", true))
            {
                int MaxId = 0;

                var entidadeDb = DBGaldeZa.GetAll<Entidade>();

                if (entidadeDb.Any())
                {
                    MaxId = entidadeDb.Select(c => c.ID).Max();
                }

                // Uses the same numbering as the other overload, without responsaveis or link
                // rows.
                entidade.ID = MaxId + 1;

                entidade.CadastroPorAssistente = true;
                entidade.Add();
                trans.Complete();
            }
        }

        private void AddResponsavel(List<Responsavel> responsaveis)
        {
            foreach (Responsavel responsavel in responsaveis)
            {
                responsavel.Add();
            }
        }

        /// <summary>
        /// Returns one CnpjDeConsulta per enabled branch, with the branch name as NomeFantasia and
        /// RevOffice copied into CPF.
        /// </summary>
        public List<CnpjDeConsulta> ObterEntidadesDoSap(string companyDb)
        {
            var listaRetorno = new List<CnpjDeConsulta>();

            var filiais = this.ObterFiliaisDoSap(companyDb);

            foreach (var filial in filiais)
            {
                var empresa = DBGaldeZa.CreateObject<CnpjDeConsulta>();

                empresa.NomeFantasia = filial.BPLName;
                empresa.CNPJ = filial.TaxIdNum;
                empresa.CPF = filial.RevOffice;

                listaRetorno.Add(empresa);
            }

            return listaRetorno;
        }

        public List<BusinessPlace> ObterFiliaisDoSap(string companyDb)
        {
            var bp = new BusinessPlace(companyDb);
            var query = new TableQuery(bp, false);
            // Filters on Disabled = "N", so disabled branches are left out.
            query.Where.Add(new QueryParam(bp.Collumns[BusinessPlace.FieldsName.Disabled], "N"));
            return bp.FillCollection<BusinessPlace>(query);
        }

        /// <summary>
        /// The objects are only created here, not added. BusinessPlaceId keeps the branch's BPLId,
        /// and CnaeId receives the CNAE code string from ObterCnae.
        /// </summary>
        public List<Entidade> ObterEntidadesDoSapParaImportar(string companyDb, bool isCloud)
        {
            var filiais = this.ObterFiliaisDoSap(companyDb);
            var listaRetorno = new List<Entidade>();

            foreach (var filial in filiais)
            {
                var entidade = DBGaldeZa.CreateObject<Entidade>();

                entidade.RazaoSocial = filial.BPLName;
                entidade.NomeFantasia = filial.AliasName;
                entidade.CNPJ = filial.TaxIdNum;
                entidade.CPF = filial.RevOffice;
                entidade.IE = filial.TaxIdNum2;
                entidade.IM = filial.AddtnlId;
                entidade.Pais = filial.Country;
                entidade.UF = filial.State;
                entidade.Municipio = filial.County.To<int>();
                entidade.Bairro = filial.Block;
                entidade.CEP = filial.ZipCode;
                entidade.TipoEndereco = 34;
                entidade.Endereco = filial.Street;
                entidade.Numero = filial.StreetNo;
                entidade.Complemento = filial.Building;

                entidade.CompanyDb = companyDb;
                entidade.IsCloud = isCloud;
                entidade.BusinessPlaceId = filial.BPLId;

                entidade.CnaeId = ObterCnae(companyDb, filial);

                var listaCategoriaImposto = EntidadeCategoriaImposto.GetDefaultNfTaxId();
                entidade.CategoriaImpostos.AddRange(listaCategoriaImposto);

                listaRetorno.Add(entidade);
            }

            return listaRetorno;
        }

        /// <summary>
        /// Returns an empty string when the branch has no default tax code or when no CNAE row has
        /// that AbsId; otherwise it returns the first match's CNAECode.
        /// </summary>
        private string ObterCnae(string companyDb, BusinessPlace filial)
        {
            if(string.IsNullOrEmpty(filial.DflTaxCode)) return string.Empty;
            
            var c = new CNAE(companyDb);
            
            var q = new TableQuery(c, false);
            q.Where.Add(new QueryParam(c.Collumns[CNAE.FieldsName.AbsId] ,filial.DflTaxCode));
            
            var cnae = c.FillCollection<CNAE>(q).FirstOrDefault();
            if(cnae == null)
            {
                cnae = new CNAE();
                cnae.CNAECode = string.Empty; 
            }
            
            return cnae.CNAECode;
        }
    }
}
