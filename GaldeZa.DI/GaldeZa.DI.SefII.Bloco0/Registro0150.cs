/*
 * Builds the "0150" participant lines of the output. Append walks the store's Participantes and
 * copies each participant's values into this record's field objects through SetCampos. It then
 * emits one line per participant with AppendLine. Once every participant is written, each record
 * in Registros appends itself. The field objects are created once and reused, so each line carries
 * whatever SetCampos last assigned.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco0
{
    public class Registro0150 : Registro
    {
        private readonly IStoreSef _storeSef;

        private readonly Campos.Alpha _codPart = new Campos.Alpha("COD_PART", 28);
        private readonly Campos.Alpha _nome = new Campos.Alpha("NOME", 60);
        private readonly Campos.NumericoCodigoIdentificacao _codPais = new Campos.NumericoCodigoIdentificacao("COD_PAIS", 5);
        private readonly Campos.NumericoCodigoIdentificacao _cnpj = new Campos.NumericoCodigoIdentificacao("CNPJ", 14);
        private readonly Campos.NumericoCodigoIdentificacao _cpf = new Campos.NumericoCodigoIdentificacao("CPF", 11);
        /// <summary>
        /// Field with an empty name, registered between CPF and UF so that position exists in the
        /// line; SetCampos sets it to an empty string for every participant.
        /// </summary>
        private readonly Campos.Alpha _vazio = new Campos.Alpha("");
        private readonly Campos.Alpha _uf = new Campos.Alpha("UF", 2);
        private readonly Campos.AlphaCodigoIndentificacao _ie = new Campos.AlphaCodigoIndentificacao("IE");
        private readonly Campos.AlphaCodigoIndentificacao _ieSt = new Campos.AlphaCodigoIndentificacao("IE_ST");
        private readonly Campos.NumericoCodigoIdentificacao _codMun = new Campos.NumericoCodigoIdentificacao("COD_MUN", 7);
        private readonly Campos.AlphaCodigoIndentificacao _im = new Campos.AlphaCodigoIndentificacao("IM");
        private readonly Campos.Alpha _suframa = new Campos.Alpha("SUFRAMA", 9);

        /// <summary>
        /// Passes the record code "0150" to the base and registers the fields, so every later
        /// Append reuses the same field set.
        /// </summary>
        public Registro0150(IStoreSef storeSef) : base("0150")
        {
            _storeSef = storeSef;
            AddField();
        }


        private void AddField()
        {
            this.AddField(_codPart);
            this.AddField(_nome);
            this.AddField(_codPais);
            this.AddField(_cnpj);
            this.AddField(_cpf);
            this.AddField(_vazio);
            this.AddField(_uf);
            this.AddField(_ie);
            this.AddField(_ieSt);
            this.AddField(_codMun);
            this.AddField(_im);
            this.AddField(_suframa);

        }
        /// <summary>
        /// The chaveRegistroSuperior keys are not read. With no participants no 0150 line is
        /// written, yet the records in Registros still append, and they run once after all
        /// participants rather than after each one.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var participante in _storeSef.Participantes)
            {
                SetCampos(participante);
                AppendLine(stringBuilder);
            }

            foreach (var registro in Registros)
                registro.Append(stringBuilder);
        }

        private void SetCampos(Participante participante)
        {
            _nome.Value = participante.Nome;
            _ie.Value = participante.Ie;
            // Unlike the other values, CPF and CNPJ pass through GetNullIfIsEmpty before being
            // stored.
            _cpf.Value = participante.Cpf.GetNullIfIsEmpty();
            _cnpj.Value = participante.Cnpj.GetNullIfIsEmpty();
            _codPart.Value = participante.Codigo;
            _codPais.Value = participante.CodigoPais;
            _codMun.Value = participante.CodigoMunicipio;
            _vazio.Value = "";
            _suframa.Value = participante.Suframa;
            _uf.Value = participante.State;
        }
    }
}
