/*
 * Writes DIME record 47 lines summing purchases from rural producers per DIME municipality code.
 * Append keeps the movements that pass SomenteEntradas, SomenteProdutorRural and
 * SomenteMunicipiosSantaCatarina, and writes nothing if none remain. Otherwise it writes one line
 * per municipality code with the summed ValorMercadoria, then a closing line with code 99999
 * holding the sum over all of them. Municipality codes are found by comparing names without
 * spaces, case or accents.
 */
using System.Linq;
using GaldeZa.DI.DIME.Settings.Dominio;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;
using Alpha = GaldeZa.DI.Sped.Campos.Alpha;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro47 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly IDimeStore _dimeStore;
        
        #region Campos
        private readonly Alpha _quadro = new Alpha("quadro", 2, false);
        private readonly NumericoCodigoIdentificacao _codigoMunicipio = new NumericoCodigoIdentificacao("codigo Municipio", 5, true);
        private readonly NumericoGiaSp _valorCompra = new NumericoGiaSp("ValorCompra", 17, false, true, 2);
        #endregion Campos
        
        public Registro47(IDimeStore dimeStore)
            : base("47")
        {
            _dimeStore = dimeStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField<Alpha>(_quadro);
            AddField<NumericoCodigoIdentificacao>(_codigoMunicipio);
            AddField<NumericoGiaSp>(_valorCompra);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Materialized once because it is enumerated three times: for the emptiness check, the
            // grouping and the total.
            var movimentosEntradaProdutorRural = _dimeStore.Movimentos.SomenteEntradas().SomenteProdutorRural().SomenteMunicipiosSantaCatarina().ToList();

            if (!movimentosEntradaProdutorRural.Any())
                return;
            
            EscreverMovimentosDeEntrada(stringBuilder, movimentosEntradaProdutorRural);
            EscreverTotalizador(stringBuilder, movimentosEntradaProdutorRural);
        }

        private void EscreverMovimentosDeEntrada(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentosEntradaProdutorRural)
        {
            // GroupBy keeps the codes in first-appearance order. Movements whose name matches no
            // code all share the empty-string key and so form one line together.
            foreach (var grupo in movimentosEntradaProdutorRural.GroupBy(m => ObterCodigoMunicipio(m)))
            {
                _quadro.Value = "47";
                _codigoMunicipio.Value = grupo.Key;
                _valorCompra.Value = grupo.Sum(c => c.ValorMercadoria);
                AppendLine(stringBuilder);
            }
        }

        private void EscreverTotalizador(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentosEntradaProdutorRural)
        {
            _quadro.Value = "47";
            _codigoMunicipio.Value = "99999";
            // Equals the sum of all group lines, including the empty-code group: groups of 300 and
            // 200 give a 99999 line of 500.
            _valorCompra.Value = movimentosEntradaProdutorRural.Sum(c => c.ValorMercadoria);
            AppendLine(stringBuilder);
        }
        
        private string ObterCodigoMunicipio(Movimento movimento)
        {
            // Both names lose their spaces, are upper-cased and stripped of accents before
            // comparing, and the first matching entry wins.
            CodigoMunicipioDime codigoMunicipio = _dimeStore.CodigoMunicipioDimes.FirstOrDefault(x => 
                x.NomeMunicipio.Replace(" ", "").ToUpper().RemoverAcentos().Equals(movimento.Municipio.Replace(" ", "").ToUpper().RemoverAcentos()));

            if (codigoMunicipio == null)
                return string.Empty;
            return codigoMunicipio.CodMunicipioDime;
        }
        
        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
            throw new System.NotImplementedException();
        }
    }
}
