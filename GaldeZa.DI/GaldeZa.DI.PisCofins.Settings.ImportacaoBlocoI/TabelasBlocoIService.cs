using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Configuracoes.BlocoI;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Models.BlocoI;
using GaldeZa.DI.Sped.Repositories;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings.ImportacaoBlocoI
{
    public class TabelasBlocoIService : ITabelasBlocoIService
    {
        private readonly ITodasAsReceitasBlocoI _repository;

        public TabelasBlocoIService(ITodasAsReceitasBlocoI repository)
        {
            _repository = repository;
        }

        #region Métodos de Obtenção

        /// <summary>
        /// Obtém todas as receitas
        /// </summary>
        public IEnumerable<PisCofinsReceitaBlocoI> ObterTodasReceitas()
        {
            var linqModels = _repository.ObterTodas();
            // Select is deferred, so the mapping runs only when the caller enumerates the result,
            // and it runs again on each further enumeration.
            return linqModels.Select(MapearParaTableAdapter);
        }

        #endregion

        #region Métodos de Manipulação

        /// <summary>
        /// Salva múltiplas receitas
        /// </summary>
        public void SalvarReceitas(IEnumerable<PisCofinsReceitaBlocoI> receitas)
        {
            // ToArray forces every item to be mapped before the repository is called, so the
            // repository receives a complete array rather than a lazy sequence.
            var linqModels = receitas.Select(MapearParaLinqModel).ToArray();
            _repository.Incluir(linqModels);
        }

        /// <summary>
        /// Atualiza múltiplas receitas
        /// </summary>
        public void AtualizarReceitas(IEnumerable<PisCofinsReceitaBlocoI> receitas)
        {
            var linqModels = receitas.Select(MapearParaLinqModel).ToArray();
            _repository.Atualizar(linqModels);
        }

        /// <summary>
        /// Remove múltiplas receitas
        /// </summary>
        public void RemoverReceitas(IEnumerable<PisCofinsReceitaBlocoI> receitas)
        {
            var linqModels = receitas.Select(MapearParaLinqModel).ToArray();
            _repository.Remover(linqModels);
        }

        #endregion

        #region Métodos de Importação

        /// <summary>
        /// Importa planilha de receitas
        /// </summary>
        public void ImportarPlanilha(IEnumerable<DataTable> dataTables)
        {
            // The name comparison is exact and case-sensitive. If no table is named "Receitas",
            // the method returns without saving anything, and any other sheets in the file are
            // ignored.
            var planilhaSuspensoes = dataTables.FirstOrDefault(t => t.TableName == "Receitas");

            if (planilhaSuspensoes == null)
                return;

            var receitas = new List<PisCofinsReceitaBlocoI>();

            foreach (DataRow row in planilhaSuspensoes.Rows)
            {
                // Each DataRow becomes one record, read through the ObterValor/ObterString helpers
                // and keyed by the FieldsName constants. The Id read from the sheet is kept on the
                // record.
                var loja = new PisCofinsReceitaBlocoI
                {
                    Id = row.ObterStringParaInt(PisCofinsReceitaBlocoI.FieldsName.Id),
                    Codigo = row.ObterValorString(PisCofinsReceitaBlocoI.FieldsName.Codigo),
                    Descricao = row.ObterValorString(PisCofinsReceitaBlocoI.FieldsName.Descricao),
                    DataInicio = row.ObterStringParaData(PisCofinsReceitaBlocoI.FieldsName.DataInicio),
                    Registro = row.ObterValorString(PisCofinsReceitaBlocoI.FieldsName.Registro),
                    NumeroCampo = row.ObterStringParaInt(PisCofinsReceitaBlocoI.FieldsName.NumeroCampo)

                };

                receitas.Add(loja);
            }

            // All rows go to the repository in a single Incluir call. An empty sheet still reaches
            // SalvarReceitas, which then passes an empty array.
            SalvarReceitas(receitas);
        }

        #endregion

        #region Métodos Auxiliares

        /// <summary>
        /// Mapeia LinqModel para TableAdapter
        /// </summary>
        private PisCofinsReceitaBlocoI MapearParaTableAdapter(PisCofinsReceitaBlocoILinqModel linqModel)
        {
            // Every record that comes back from the repository is marked eState.Loaded, so callers
            // can tell it apart from records created in memory.
            return new PisCofinsReceitaBlocoI
            {
                Id = linqModel.Id,
                Codigo = linqModel.Codigo,
                Descricao = linqModel.Descricao,
                DataInicio = linqModel.DataInicio,
                Registro = linqModel.Registro,  
                NumeroCampo = linqModel.NumeroCampo,
                StateRecord = eState.Loaded // Estado padrão: carregado
            };
        }

        /// <summary>
        /// Mapeia TableAdapter para LinqModel
        /// </summary>
        private PisCofinsReceitaBlocoILinqModel MapearParaLinqModel(PisCofinsReceitaBlocoI tableAdapter)
        {
            // StateRecord is not copied to the LINQ model. Only the data fields listed here reach
            // the repository.
            return new PisCofinsReceitaBlocoILinqModel
            {
                Id = tableAdapter.Id,
                Codigo = tableAdapter.Codigo,
                Descricao = tableAdapter.Descricao,
                Registro = tableAdapter.Registro,
                DataInicio = tableAdapter.DataInicio,
                NumeroCampo = tableAdapter.NumeroCampo,
            };
        }

        #endregion
    }
}
