/*
 * Loads, as soon as it is constructed, the ControleDeProducaoDeUsina records of one entity whose
 * DataDoRegistro falls in the given range, then has each record load its daily productions. The
 * result is in ControleDeProducaoDeUsinas right after the constructor returns, with no further
 * loading method to call.
 */
using System;
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal
{
    public class ControleDeProducaoDeUsinaRepositorio
    {
        private int entidadeId;
        private DateTime _dataInicio;
        private DateTime _dataFinal;

        public List<SpedFiscal1390.ControleDeProducaoDeUsina> ControleDeProducaoDeUsinas { get; set; }

        public ControleDeProducaoDeUsinaRepositorio(int entidadeId, DateTime dataInicio, DateTime dataFinal)
        {
            this.entidadeId = entidadeId;
            _dataInicio = dataInicio;
            _dataFinal = dataFinal;
            ObterTodos();
        }

        private void ObterTodos()
        {
            SpedFiscal1390.ControleDeProducaoDeUsina cnd = DBTaxOne.CreateObject<SpedFiscal1390.ControleDeProducaoDeUsina>();

            TableQuery tq = new TableQuery(cnd, false);
            tq.Where.Add(new QueryParam(cnd.Collumns[SpedFiscal1390.ControleDeProducaoDeUsina.FieldsName.EntidadeId], entidadeId));
            tq.Where.Add(new QueryParam(cnd.Collumns[SpedFiscal1390.ControleDeProducaoDeUsina.FieldsName.DataDoRegistro], eCondition.BetweenStrict, _dataInicio, _dataFinal));

            ControleDeProducaoDeUsinas = cnd.FillCollection<SpedFiscal1390.ControleDeProducaoDeUsina>(tq);

            ObterProducoesDiareas();
        }

        /// <summary>
        /// Makes one ObterTodosAsProducoesDiarias call per loaded record; an empty result makes no
        /// calls.
        /// </summary>
        private void ObterProducoesDiareas()
        {
            ControleDeProducaoDeUsinas.ForEach(c =>
            {
                c.ObterTodosAsProducoesDiarias();
            });
        }
    }
}
