/*
 * Holds the inputs and loaded data for one DMED run. The caller sets EntidadeId, DmedId and
 * DataInicio, then calls LoadMovimento. That call picks the layout from the start year, fetches
 * the establishment by EntidadeId and the period by DmedId, and gathers movements from two tables
 * keyed by DmedId. The records built in BlocoDmed share this one instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Dmed.Repositorio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;

namespace GaldeZa.DI.Dmed.Layout
{
    public class DmedStore : IDmedStore
    {
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;

        /// <summary>
        /// A caller may pass its own IEstabelecimentoRepository; otherwise a new
        /// EstabelecimentoRepositorio is created.
        /// </summary>
        public DmedStore(IEstabelecimentoRepository estabelecimentoRepositorio = null)
        {
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
        }

        public string Layout { get; set; }
        public int EntidadeId { get; set; }
        public int DmedId { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public Estabelecimento Estabelecimento { get; set; }
        public DmedPeriodo DmedPeriodo { get; set; }
        public List<MovimentoDmed> Movimentos { get; set; }
        public bool Retificadora { get; set; }
        public bool SituacaoEspecial { get; set; }

        public void LoadMovimento()
        {
            LoadLeyout();
            LoadEstabelecimentos();
            LoadDmed();
            LoadMovimentos();
        }

        /// <summary>
        /// Picks Layout by DataInicio.Year. A listed year uses its own entry. An unlisted year
        /// before 2018 uses the 2018 entry, and a later one uses the last entry the dictionary
        /// enumerates.
        /// </summary>
        private void LoadLeyout()
        {
            var ano = DataInicio.Year;
            
            if (LayoutDmed.Layout.ContainsKey(ano))
            {
                Layout = LayoutDmed.Layout[ano];
                return;
            }

            // For example, 2014 gives the 2018 entry, and so does an unset DataInicio, whose year
            // is 1. 2021 gives the last enumerated entry, which with the entries as listed is the
            // 2019 one.
            Layout = ano < 2018 ? LayoutDmed.Layout[2018] : LayoutDmed.Layout.LastOrDefault().Value;

        }

        private void LoadEstabelecimentos()
        {
            if (Estabelecimento == null)
                Estabelecimento = new Estabelecimento();

            Estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);
        }

        /// <summary>
        /// Entries already in Movimentos are kept. Rows from DmedMovimento are appended first, then
        /// rows from DmedBeneficiario, both filtered by DmedPeriodoId equal to DmedId.
        /// </summary>
        private void LoadMovimentos()
        {
            if (Movimentos.IsEmpty())
                Movimentos = new List<MovimentoDmed>();

            var adicionaisMovimento = DBTaxOne.GetAll<DmedMovimento>(new KeyValuePair<string, object>(DmedMovimento.FieldsName.DmedPeriodoId, DmedId));
            Movimentos.AddRange(adicionaisMovimento.Select(v =>
                    new MovimentoDmed()
                    {
                        CPF = v.Cpf,
                        CardName = v.Nome,
                        ValorPago = v.ValorPago
                    }
                )
             );

            var cpfsMovimentos = DBTaxOne.GetAll<DmedBeneficiario>(new KeyValuePair<string, object>(DmedBeneficiario.FieldsName.DmedPeriodoId, DmedId));
            // Beneficiary rows also carry DataNascimento; a missing birth date becomes
            // default(DateTime), that is DateTime.MinValue.
            Movimentos.AddRange(cpfsMovimentos.Select(v =>
             new MovimentoDmed()
             {
                 CPF = v.Cpf,
                 CardName = v.Nome,
                 DataNascimento = v.DataNascimento.GetValueOrDefault(),
                 ValorPago = v.ValorPago
             }
        )
     );
        }

        private void LoadDmed()
        {
            DmedPeriodo = DBTaxOne.GetByKey<DmedPeriodo>(DmedId, "Período da Dmed");
        }
    }
}
