/*
 * Provides the base for every GIA MS record. It owns the identification fields (state
 * registration, reference year, start and end month, return type and record code). These are
 * filled from the IStoreGiaMs held in ParametroGiaMs. AppendLine first refreshes those fields
 * through SetIdentificacao, then writes each field in Campos in list order. Errors are wrapped
 * twice, first naming the field and then the record code, so the message shows where output
 * failed.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Exceptions;
using GaldeZa.DI.GIA.GiaMS.TabelasExternasGiaMs;

namespace GaldeZa.DI.GIA.GiaMS
{
    public abstract class RegistroGiaMs : Registro, IRegistroGiaMS
    {
        #region Campos Obrigatorios

        private readonly NumericoCodigoIdentificacaoGiaMs _inscricaoEstadualContrib = new NumericoCodigoIdentificacaoGiaMs("Contrib_InscEstad", 9, true);
        private readonly NumericoAnoGiaMs _anoRefGia = new NumericoAnoGiaMs("Gia_AnoRef");
        private readonly NumericoMesGiaMs _mesIRefGia = new NumericoMesGiaMs("Gia_MesIRef");
        private readonly NumericoMesGiaMs _mesFRefGia = new NumericoMesGiaMs("Gia_MesFRef");
        private readonly NumericoCodigoIdentificacaoGiaMs _tipoGia = new NumericoCodigoIdentificacaoGiaMs("TipoGia_Codigo", 1 ,true);

        private readonly Alpha _registroGia = new Alpha("REG", 2, true, true);

        #endregion
        
        protected RegistroGiaMs(string registro) : base(registro)
        {
            _registroGia.Value = registro;
            // Campos is replaced by this list, so its order is the output order. REG is written
            // after the five identification fields.
            Campos = new List<ICampo>
            {                
                _inscricaoEstadualContrib,
                _anoRefGia,
                _mesIRefGia,
                _mesFRefGia,
                _tipoGia,
                _registroGia
            };
        }
        
        public IStoreGiaMs ParametroGiaMs { get; set; }
        
        public void SetIdentificacao()
        {
            // The check guards SetIdentificacao only; a subclass that reads ParametroGiaMs before
            // calling AppendLine fails earlier.
            if (ParametroGiaMs == null)
                throw new Exception("Parametro da GIA MS não foi informando, o mesmo não pode ser nulo.");

            _inscricaoEstadualContrib.Value = ParametroGiaMs.Entidade.IE;
            _anoRefGia.Value = ParametroGiaMs.DataInicial;

            // For monthly delivery, the initial month is left null and the final month takes
            // DataInicial. For any other form, the months span DataInicial to DataFinal.
            if (ParametroGiaMs.FormaEntrega == FormaEntregaGiaMSEnum.Mensal)
            {
                _mesIRefGia.Value = null;
                _mesFRefGia.Value = ParametroGiaMs.DataInicial;
            }
            else
            {
                _mesIRefGia.Value = ParametroGiaMs.DataInicial;
                _mesFRefGia.Value = ParametroGiaMs.DataFinal;                
            }

            _tipoGia.Value = ParametroGiaMs.TipoGia;
        }
        
        public virtual void AppendLine(IStringBuilder stringBuilder)
        {
            try
            {
                // This runs again for every line, so changes to ParametroGiaMs between lines
                // appear in the next line written.
                SetIdentificacao();
                
                // The newline goes before each line, not after it. The first line therefore gets
                // none, and the output ends without a trailing newline.
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(Environment.NewLine);

                foreach (var sCampo in Campos)
                {
                    try
                    {
                        stringBuilder.Append(sCampo);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception($"Erro ao processar campo [{sCampo.Name}]", ex);
                    }
                }
            }
            catch (Exception e)
            {
                // This catch also wraps the exception from SetIdentificacao and the per-field
                // wrapper, so field errors end up nested under the record code.
                throw new Exception($"Erro ao processar registro [{_registroGia.Value}]", e);
            }
        }
    }
}
