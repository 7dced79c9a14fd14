/*
 * Base class for GIA PR records. Every record starts with the same five header fields, which
 * SetIdentificacao fills from ParametroGiaPR: record type, state registration, reference year,
 * reference month and GIA type. AppendLine refreshes that header, separates records with a newline
 * and passes each entry of Campos to the builder. Failures are wrapped with the field name and
 * then the record code.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.GIA.GiaPR.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaPR
{
    public abstract class RegistroGiaPR : GaldeZa.DI.Sped.Registro, IRegistroGiaPR
    {
        protected RegistroGiaPR(string registro) : base(registro)
        {
            // Field initializers run before the constructor body, so the header field objects
            // already exist when they are placed into Campos in this order.
            this._tipoRegistro.Value = registro;
            Campos = new List<Sped.ICampo> {  _tipoRegistro, _inscricaoestadualContrib, _anoRefGia, _mesRefGia, _tipoGia };
    }


    #region Abstract
    /// <summary>
    /// This is a one-digit NumericoGiaPR, so the record code must parse as an integer. A
    /// non-numeric code fails with a FormatException when written, and padding does not shorten a
    /// longer code.
    /// </summary>
    private readonly NumericoGiaPR _tipoRegistro = new NumericoGiaPR("Gia_TipoRegistro", 1, true, true, 0);
    /// <summary>
    /// The registration goes through Convert.ToInt64 on output. Only digits survive parsing into
    /// the ten-digit zero-padded field.
    /// </summary>
    private readonly NumericoGiaPR _inscricaoestadualContrib = new NumericoGiaPR("Contrib_InscEstadual", 10, true, true, 0);
    private readonly NumericoAnoGiaPR _anoRefGia = new NumericoAnoGiaPR("Gia_AnoRef");
    private readonly NumericoMesGiaPR _mesRefGia = new NumericoMesGiaPR("Gia_MesRef");
    private readonly NumericoGiaPR _tipoGia = new NumericoGiaPR("Gia_TipoCodigo", 1, true, true, 0);

    public IStoreGiaPR ParametroGiaPR { get; set; }     
    public void SetIdentificacao()
    {
            if (ParametroGiaPR == null)
            {
                throw new Exception("Parametro da GIA PR não foi informando, o mesmo não pode ser nulo.");
            }

            this._inscricaoestadualContrib.Value = ParametroGiaPR.Entidade.IE.NoSimbols();
            this._anoRefGia.Value = ParametroGiaPR.DataInicial;
            // Year and month both come from DataInicial. Their field types pick out "yyyy" and
            // "MM" respectively.
            this._mesRefGia.Value = ParametroGiaPR.DataInicial;
            this._tipoGia.Value = ParametroGiaPR.TipoGiaId;
        }
    #endregion

    public virtual void AppendLine(Sped.IStringBuilder stringBuilder)
        {
            try
            {
                // The header is refreshed on every call, so it reflects ParametroGiaPR at write
                // time. A missing parameter surfaces wrapped in the record error below.
                this.SetIdentificacao();
                // A newline is written only before a record that follows existing text, so the
                // output has no leading or trailing line break.
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                }

                foreach (Sped.ICampo campo in this.Campos)
                {
                    try
                    {
                        stringBuilder.Append(campo);
                    }
                    catch (Exception e)
                    {
                        throw new Exception(String.Format("Erro ao processar campo [{0}]", campo.Name), e);
                    }
                }

            }
            catch (Exception e)
            {
                throw new Exception(String.Format("Erro ao processar registro [{0}]", _tipoRegistro.Value), e);
            }
        }
    }
}
