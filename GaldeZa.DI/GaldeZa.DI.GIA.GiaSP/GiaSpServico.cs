/*
 * Service over GiaSpSetting records: it adds and removes them after setting their record state and
 * queries them by entity list and period. It also turns one into a ParametroGiaSP and generates
 * the file through GiaSpArquivo, whose CreateFile returns a string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.GiaSP;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class GIASPServico
    {
        public void AdicionarNovaEscrituracaoGIASP(GiaSpSetting parametroGIASP, Entidade entidade)
        {
            // The record is bound to the entity and marked Added before Add is called.
            parametroGIASP.EntidadeId = entidade.ID;
            parametroGIASP.StateRecord = Obberel.DI.eState.Added;

            parametroGIASP.Add();
        }
        public void RemoverEscrituracaoGIASP(GiaSpSetting parametroGIASP)
        {
            parametroGIASP.StateRecord = Obberel.DI.eState.Removed;

            parametroGIASP.Remove();
        }
        public List<GiaSpSetting> ObterEscrituracaoPorData(List<Entidade> entidades, DateTime dataInicio, DateTime dataFim)
        {
            // The IDs feed an In condition. The two date conditions carry no explicit operator, so
            // the query's default comparison applies to them.
            var entidadesArray = entidades.Select(c => c.ID).ToArray();

            var parametroGIASP = DBTaxOne.CreateObject<GiaSpSetting>();

            var consulta = new Obberel.DI.TableQuery(parametroGIASP, false);
            consulta.Where.Add(new Obberel.DI.QueryParam(parametroGIASP.Collumns[GiaSpSetting.FieldsName.EntidadeId], Obberel.DI.eCondition.In, entidadesArray));
            consulta.Where.Add(new Obberel.DI.QueryParam(parametroGIASP.Collumns[GiaSpSetting.FieldsName.DataInicial], dataInicio));
            consulta.Where.Add(new Obberel.DI.QueryParam(parametroGIASP.Collumns[GiaSpSetting.FieldsName.DataFinal], dataFim));

            var resultado = parametroGIASP.FillCollection<GiaSpSetting>(consulta).ToList();
            return resultado;
        }
        public string GerarArquivoGIASP(Entidade entidade, GiaSpSetting parametroGIASP, string caminhoDoArquivo)
        {
            var parametros = ObterParametrosGIASP(parametroGIASP);

            // The document passed is the CNPJ, or the CPF when CNPJ is null.
            return new GiaSpArquivo(parametros).CreateFile(caminhoDoArquivo, entidade.CNPJ ?? entidade.CPF);
        }
        public ParametroGiaSP ObterParametrosGIASP(GiaSpSetting parametroGIASP)
        {
            // Copies the setting's entity, period and reference date. RegimeTributarioGiaEnum and
            // TipoGiaEnum fill RegimeTributarioId and TipoGiaId.
            return new ParametroGiaSP()
            {
                EntidadeId = parametroGIASP.EntidadeId,
                DataInicio = parametroGIASP.DataInicial,
                DataFinal = parametroGIASP.DataFinal,
                RegimeTributarioId = parametroGIASP.RegimeTributarioGiaEnum,
                TipoGiaId = parametroGIASP.TipoGiaEnum,
                DataRerenciaInicial = parametroGIASP.DataReferenciaInicial
               
            };
        }
    }
}
