/*
 * Writes one M110 adjustment line for each item in the parent M100's RegistrosM110, in list order.
 * Right after each line, every child in the inherited Registros list writes its own lines for that
 * same adjustment, so child lines sit directly below their parent line. Field objects are
 * registered in output order by the constructor and overwritten for each item.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM110 : Registro, IRegistro
    {
        readonly Alpha _indicadorAjuste = new Alpha("IND_AJ", 1);
        readonly Numerico _valorAjuste = new Numerico("VL_AJ", 19);
        readonly NumericoZeroEsquerda _codigoAjuste = new NumericoZeroEsquerda("COD_AJ", 2);
        readonly Alpha _numeroDocumento = new Alpha("NUM_DOC", 255, false, false);
        readonly Alpha _descricaoAjuste = new Alpha("DESCR_AJ", 255, false, false);
        readonly NumericoData _dataReferenciaAjuste = new NumericoData("DT_REF", false);
        readonly IContribStore _storeContrib;

        public RegistroM110(IContribStore storeContrib) : base("M110")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        void AddiFields()
        {
            AddField(_indicadorAjuste);
            AddField(_valorAjuste);
            AddField(_codigoAjuste);
            AddField(_numeroDocumento);
            AddField(_descricaoAjuste);
            AddField(_dataReferenciaAjuste);
        }

        #region Métodos interface IRegistro não usados.
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos) { }
        #endregion

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Like M105, this expects a PisCofinsM100 as the first key. Any other type leaves
            // registros null, and the foreach throws.
            var registros = chaveRegistroSuperior[0] as PisCofinsM100;
            foreach (var m110 in registros.RegistrosM110)
            {
                // The adjustment type id fills IND_AJ, a one-character Alpha field.
                _indicadorAjuste.Value = m110.TipoAjusteId;
                _valorAjuste.Value = m110.ValorAjuste;
                _codigoAjuste.Value = m110.CodigoAjuste;
                _numeroDocumento.Value = m110.NumeroDocumento;
                _descricaoAjuste.Value = m110.DescricaoAjuste;
                _dataReferenciaAjuste.Value = m110.DataReferencia;
                AppendLine(stringBuilder);
                // Each child receives the M110 item itself as its key, and RegistroM115.Append
                // reads it back as a PisCofinsM110. The children must run after AppendLine, or
                // their lines would come before the parent's.
                foreach (IRegistro registro in Registros)
                    registro.Append(stringBuilder, m110);
            }
        }
    }
}
