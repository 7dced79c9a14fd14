/*
 * Writes D120 lines for outgoing movements of model "07", one line per distinct combination of
 * ObjType, DocEntry and destination IBGE municipality code. The constructor registers the four
 * field objects through AddFields, and Append overwrites their values for each group before
 * calling AppendLine. The order of the AddField calls therefore decides the column order. The
 * origin code does not come from the movements: it is the establishment's municipality, looked up
 * in the fiscal store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD120 : Registro, IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _fiscalStore;

        /// <summary>
        /// Origin municipality. Each line gets it from the store's establishment, so every D120
        /// line carries the same origin.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _codigoMunicipioOrig =
            new NumericoCodigoIdentificacao("COD_MUN_ORIG", 7, true);

        private readonly NumericoCodigoIdentificacao _codigoMunicipioDest =
            new NumericoCodigoIdentificacao("COD_MUN_DEST", 7, true);

        private readonly Alpha _placa = new Alpha("VEIC_ID", 7, false, false);

        private readonly Alpha _uf = new Alpha("UF_ID", 2, true, true);

        public RegistroD120(IFiscalStore fiscalStore) : base("D120")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        /// <summary>
        /// Public and writable, so code outside the class can change which models Append selects.
        /// </summary>
        public string[] ModeloD120 = {"07"};


        private void AddFields()
        {
            AddField<NumericoCodigoIdentificacao>(_codigoMunicipioOrig);
            AddField<NumericoCodigoIdentificacao>(_codigoMunicipioDest);
            AddField<Alpha>(_placa);
            AddField<Alpha>(_uf);
        }

        public void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // ToList materializes the filtered movements before grouping. Each group yields
            // exactly one line however many movements it holds: three items of one document going
            // to the same municipality produce a single D120 line.
            foreach (var movimento in movimentos.SomenteSaidas().SomenteModelos(ModeloD120).ToList().GroupBy(c =>
                new
                {
                    c.ObjType,
                    c.DocEntry,
                    c.CodigoIbgeMunicipio
                }))
            {
                // Read on each iteration, so the lookup below runs, and may throw, once per group.
                var entidade = _fiscalStore.Estabelecimento;
                _codigoMunicipioOrig.Value = GetIbgeEntidade(entidade);
                _codigoMunicipioDest.Value = movimento.Key.CodigoIbgeMunicipio;
                // Plate and state are written blank on every line. They are reset inside the loop
                // because the field objects keep the value from the previous group.
                _placa.Value = string.Empty;
                _uf.Value = string.Empty;

                AppendLine(stringBuilder);
            }
        }

        private object GetIbgeEntidade(Sped.Models.Estabelecimento entidade)
        {
            // Compares the establishment's numeric municipality code with each CodigoIBGE
            // converted by To<int>. SingleOrDefault throws if more than one municipality matches,
            // and the null check turns no match into the exception below.
            var municipio = _fiscalStore.Municipios.SingleOrDefault(c => c.CodigoIBGE.To<int>() == entidade.CodigoMunicipio);

            if (municipio == null)
                throw new Exception("Não encontrado código do município");

            // Returns the store's own CodigoIBGE value rather than the establishment's integer.
            return municipio.CodigoIBGE;
        }
    }
}
