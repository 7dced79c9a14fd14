/*
 * Loads the account rows of a financial model template: a stored-procedure object is run for an
 * establishment and template, and the user and template id it holds afterwards filter a table
 * query that is also limited to the current machine name. Each matching row becomes one
 * ContasModeloFinanceiro.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.Script;
using GaldeZa.DI.TabelasTemporarias;

namespace GaldeZa.DI.Sped.Repositories
{
    public class ModeloFinanceiroRepository : IModeloFinanceiroRepository
    {
        public List<ContasModeloFinanceiro> GetAll(int estabelecimento, int templateid)
        {
            var sp = DBGaldeZa.CreateObject<sp0028_GetModeloFinanceiroFormato>();
            sp.Entidade = estabelecimento;
            sp.TemplateId = templateid;
            sp.Execute(false);
            // Usuario and TemplateId are read from the procedure object after Execute, so this
            // line must follow it; the template id used is the object's value at that point, not
            // the templateid argument itself.
            return GetContasModelo(sp.Usuario, sp.TemplateId);
        }

        private List<ContasModeloFinanceiro> GetContasModelo(int userId, int templatid)
        {
            List<ContasModeloFinanceiro> cfgs = new List<ContasModeloFinanceiro>();
            ModeloFinanceiroConta table = DBGaldeZa.CreateObject<ModeloFinanceiroConta>();
            Obberel.DI.TableQuery query = new Obberel.DI.TableQuery(table, false);
            // Filtering on Environment.MachineName means rows stored under another computer's name
            // are not returned.
            query.Where.Add(new Obberel.DI.QueryParam(table.Collumns[ModeloFinanceiroConta.FieldsName.Computador], Environment.MachineName));
            query.Where.Add(new Obberel.DI.QueryParam(table.Collumns[ModeloFinanceiroConta.FieldsName.Usuario], userId));
            query.Where.Add(new Obberel.DI.QueryParam(table.Collumns[ModeloFinanceiroConta.FieldsName.TemplateId], templatid));

            DataTable tableresult = table.GetData(query);
            // With no matching rows the result is an empty list, not null.
            foreach (DataRow row in tableresult.Rows)
            {
                cfgs.Add(GetContas(row));
            }

            return cfgs;
        }

        static ContasModeloFinanceiro GetContas(DataRow contasmodelofinanceiro)
        {
            // Field<int> throws if CatId, TemplateId or VisOrder is DBNull, while AcctCode and
            // CatCode come back as null instead.
            var configuracao = new ContasModeloFinanceiro
            {
                CatId = contasmodelofinanceiro.Field<int>(ModeloFinanceiroConta.FieldsName.CatId),
                TemplateId = contasmodelofinanceiro.Field<int>(ModeloFinanceiroConta.FieldsName.TemplateId),
                AcctCode = contasmodelofinanceiro.Field<string>(ModeloFinanceiroConta.FieldsName.AcctCode),
                VisOrder = contasmodelofinanceiro.Field<int>(ModeloFinanceiroConta.FieldsName.VisOrder),
                CatCode = contasmodelofinanceiro.Field<string>(ModeloFinanceiroConta.FieldsName.CatCode)
            };

            return configuracao;
        }
    }
}
