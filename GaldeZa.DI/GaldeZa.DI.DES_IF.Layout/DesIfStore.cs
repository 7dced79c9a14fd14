/*
 * Holds the state that is shared by every DES-IF record: the declaration settings, the running
 * line number, and the period data the records read. LoadMovimento fills it in four steps. First
 * it picks the layout from DataInicio's year, then it fetches the establishment by EntidadeId,
 * then it loads the DesIfPeriodo keyed by DesIf, and last it appends the 0430 and 0440 rows for
 * that same DesIf key. When loading a period whose declaration type is still the default, it sets
 * the type to Incluir, saves it, and reads it back from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;
using DBTaxOne = Obberel.DI.DI;

namespace GaldeZa.DI.DES_IF.Layout
{
    public class DesIfStore : IDesIfStore
    {
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;

        /// <summary>
        /// When no repository is passed in, it falls back to a new EstabelecimentoRepositorio.
        /// </summary>
        public DesIfStore(IEstabelecimentoRepository estabelecimentoRepositorio = null)
        {
            _estabelecimentoRepositorio = estabelecimentoRepositorio ??
                                          new EstabelecimentoRepositorio();
        }

        public string Layout { get; set; }
        public int EntidadeId { get; set; }
        public int DesIf { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public Estabelecimento Estabelecimento { get; set; }
        public DesIfPeriodo DesIfPeriodo { get; set; }
        public List<DesIfRegistro0430> desIfRegistro0430 { get; set; }
        public List<DesIfRegistro0440> desIfRegistro0440 { get; set; }

        public bool SituacaoEspecial { get; set; }
        public int NumeroDaLinha { get; set; }
        public DesIfModulodaDeclaracaoEnum ModuloDaDeclaracao { get; set; }
        public DesIfTipoDeclaracaoEnum TipoDeclaracao { get; set; }

        public void LoadMovimento()
        {
            LoadLayout();
            LoadEstabelecimentos();
            LoadDesIfPeriodo();
            LoadMovimentos();
        }

        private void LoadLayout()
        {
            // When the start year has its own layout entry, that entry is used. Otherwise a year
            // before 2018 takes the 2018 layout; for example, 2016 with no entry gets
            // Layout[2018]. A later year with no entry takes the last entry the collection
            // enumerates.
            var ano = DataInicio.Year;
            if (LayoutDesIf.Layout.ContainsKey(ano))
            {
                Layout = LayoutDesIf.Layout[ano];
                return;
            }

            Layout = ano < 2018
                ? LayoutDesIf.Layout[2018]
                : LayoutDesIf.Layout.LastOrDefault().Value;
        }

        private void LoadEstabelecimentos()
        {
            if (Estabelecimento == null)
                Estabelecimento = new Estabelecimento();

            // Whatever was set before, the result of the repository lookup replaces it.
            Estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);
        }

        private void LoadMovimentos()
        {
            // A list that already has rows is kept, and the loaded rows are appended after them;
            // only an empty list is replaced first.
            if (desIfRegistro0430.IsEmpty())
                desIfRegistro0430 = new List<DesIfRegistro0430>();

            // The 0430 rows are matched on their DesIfPeriodoId column against this store's DesIf
            // value.
            var registros0430 = Obberel.DI.DI.GetAll<DesIfRegistro0430>(new KeyValuePair<string, object>(DesIfRegistro0430.FieldsName.DesIfPeriodoId, this.DesIf));
            desIfRegistro0430.AddRange(registros0430);

            if (desIfRegistro0440.IsEmpty())
                desIfRegistro0440 = new List<DesIfRegistro0440>();

            var registros0440 = Obberel.DI.DI.GetAll<DesIfRegistro0440>(new KeyValuePair<string, object>(DesIfRegistro0440.FieldsName.DesIfPeriodoId, this.DesIf));
            desIfRegistro0440.AddRange(registros0440);
        }

        private void LoadDesIfPeriodo()
        {
            DesIfPeriodo = DBTaxOne.GetByKey<DesIfPeriodo>(DesIf, "Período da DesIf");
            // A period whose declaration type still has the default value is set to Incluir, saved
            // as changed, and read again, so the object in memory matches what is stored.
            if (DesIfPeriodo.TipoDeclaracaoEnum == default(DesIfTipoDeclaracaoEnum))
            {
                DesIfPeriodo.TipoDeclaracao = (int)DesIfTipoDeclaracaoEnum.Incluir;
                DesIfPeriodo.StateRecord = Obberel.DI.eState.Changed;
                DBTaxOne.Save(DesIfPeriodo);
                DesIfPeriodo = DBTaxOne.GetByKey<DesIfPeriodo>(DesIf, "Período da DesIf");
            }
        }
    }
}
