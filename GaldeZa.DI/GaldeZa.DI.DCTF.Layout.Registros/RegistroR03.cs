/*
 * Writes the R03 line of the DCTF file, which holds the declarant's CNPJ, the competence month,
 * the situation, the event date, and the contact data of the representative and the accountant.
 * The constructor fixes the record type as "R03" and registers every field with the RegistroDctf
 * base. Append then fills the fields from the shared IDctfStore and emits one line through
 * AppendLine. The list overload from IRegistroMovimentoDctf ignores its list, so each call writes
 * this same single line.
 */
namespace GaldeZa.DI.DCTF.Layout.Registros
{
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.DI.DCTF.Layout.Campos;
    using GaldeZa.DI.DCTF.Settings;
    using GaldeZa.DI.GIA.Campos;
    using GaldeZa.DI.GIA.GiaRJ.Campos;
    using GaldeZa.DI.Modelo22TextFile.Campos;
    using GaldeZa.DI.Sped;
    using GaldeZa.Tipos;

    public class RegistroR03 : RegistroDctf, IRegistroMovimentoDctf
    {
        /// <summary>
        /// Supplies every value written by Append: the establishment, the dates, the situation
        /// setting, the representative (Responsavel) and the accountant (Contabilistas).
        /// </summary>
        private readonly IDctfStore _dctfStore;

        /// <summary>
        /// Holds the constant "R03" that the constructor assigns. Append never changes it.
        /// </summary>
        private readonly AlphaGiaSp _tipoRegistro = new AlphaGiaSp("Tipo", 3);

        private readonly NumericoCodigoIdentificacaoModel22 _cnpj = new NumericoCodigoIdentificacaoModel22("CNPJ", 14, isMandatory: true);

        private readonly NumericoAnoMes _anoMesCompetencia = new NumericoAnoMes("Ano e Mes Competência da Declaração", isMandatory: true);

        private readonly NumericoGiaSp _situacao = new NumericoGiaSp("Situação", 1, isMandatory: true, isFixed: true);

        private readonly NumericoDataDctf _dataEvento = new NumericoDataDctf("Data de Ocorrência do Evento", isMandatory: true);

        private readonly AlphaGiaSp _nomeRepresentante = new AlphaGiaSp("Nome Empresarial", 60);

        private readonly NumericoCodigoIdentificacaoModel22 _cpfRepresentante = new NumericoCodigoIdentificacaoModel22("CPF - Representante", 11, isMandatory: true);

        private readonly AlphaGiaSp _dddRepresentante = new AlphaGiaSp("DDD do Telefone - Representante", 4);

        private readonly AlphaGiaSp _foneRepresentante = new AlphaGiaSp("Fone Repre", 9, isfixed: false);

        private readonly AlphaGiaSp _ramalRepresentante = new AlphaGiaSp(" Ramal - Representante", 5);

        private readonly AlphaGiaSp _ddFaxRepresentante = new AlphaGiaSp("DDD do Fax - Representante", 4);

        private readonly AlphaGiaSp _faxRepresentante = new AlphaGiaSp("Fax - Representante", 9, isfixed: false);

        private readonly AlphaGiaSp _emailRepresentante = new AlphaGiaSp("Email Representante", 40);

        private readonly AlphaGiaSp _nomeResponsavel = new AlphaGiaSp("Nome do Responsável", 60);

        private readonly NumericoCodigoIdentificacaoModel22 _cpfReponsavel = new NumericoCodigoIdentificacaoModel22("CPF - Responsável", 11, isMandatory: true);

        private readonly AlphaGiaSp _crcResponsavel = new AlphaGiaSp("CRC - Responsável", 15);

        private readonly AlphaGiaSp _ufCrcResponsavel = new AlphaGiaSp("UF do CRC - Responsável", 2);

        private readonly AlphaGiaSp _dddFoneResponsavel = new AlphaGiaSp("DDD do Telefone - Responsável", 4);

        private readonly AlphaGiaSp _foneResponsavel = new AlphaGiaSp("Telefone - Responsável", 9, isfixed: false);

        private readonly AlphaGiaSp _ramalResponsavel = new AlphaGiaSp("Ramal - Responsável", 5);

        private readonly AlphaGiaSp _dddFaxResponsavel = new AlphaGiaSp("DDD do Fax - Responsável", 4);

        private readonly AlphaGiaSp _faxResponsavel = new AlphaGiaSp("Fax - Responsável", 9, isfixed: false);

        private readonly AlphaGiaSp _emailResponsavel = new AlphaGiaSp("Eletrônico - Responsável", 40);

        private readonly AlphaGiaSp _reservado = new AlphaGiaSp("Reservado", 10);

        /// <summary>
        /// Assigns the record type before AddFields so the type field already has its value when it
        /// is registered. The store is only read later, in Append.
        /// </summary>
        public RegistroR03(IDctfStore dctfStore)
        {
            this._dctfStore = dctfStore;
            this._tipoRegistro.Value = "R03";
            this.AddFields();
        }

        /// <summary>
        /// Registers the fields in the same order as the members are declared above. Changing this
        /// order changes where each value sits in the emitted line.
        /// </summary>
        private void AddFields()
        {
            this.AddField(this._tipoRegistro);
            this.AddField(this._cnpj);
            this.AddField(this._anoMesCompetencia);
            this.AddField(this._situacao);
            this.AddField(this._dataEvento);
            this.AddField(this._nomeRepresentante);
            this.AddField(this._cpfRepresentante);
            this.AddField(this._dddRepresentante);
            this.AddField(this._foneRepresentante);
            this.AddField(this._ramalRepresentante);
            this.AddField(this._ddFaxRepresentante);
            this.AddField(this._faxRepresentante);
            this.AddField(this._emailRepresentante);
            this.AddField(this._nomeResponsavel);
            this.AddField(this._cpfReponsavel);
            this.AddField(this._crcResponsavel);
            this.AddField(this._ufCrcResponsavel);
            this.AddField(this._dddFoneResponsavel);
            this.AddField(this._foneResponsavel);
            this.AddField(this._ramalResponsavel);
            this.AddField(this._dddFaxResponsavel);
            this.AddField(this._faxResponsavel);
            this.AddField(this._emailResponsavel);
            this.AddField(this._reservado);
        }

        /// <summary>
        /// Overwrites the shared field objects on every call, so the instance keeps only the values
        /// of the last line written. Append never assigns the ramal fields, the accountant's fax
        /// DDD and fax, or Reservado, so they keep whatever value they already hold.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            // Takes the CNPJ of the establishment with its symbols removed, so a masked CNPJ turns
            // into its 14 digits.
            this._cnpj.Value = this._dctfStore.Estabelecimento.Cnpj.NoSimbols();

            this._anoMesCompetencia.Value = this._dctfStore.DataInicio;

            this._situacao.Value = this._dctfStore.DeclaracaoDebitoCreditoSetting.SituacaoId;

            // A Normal declaration leaves the event date empty. Any other situation uses the start
            // of the period (DataInicio), whereas RegistroR10 uses DataFinal.
            if (this._dctfStore.SituacaoDctfEnum == SituacaoDctfEnum.Normal)
            {
                this._dataEvento.Value = null;
            }
            else
            {
                this._dataEvento.Value = this._dctfStore.DataInicio;
            }

            var representante = this._dctfStore.Responsavel;
            // Only the representative's name has its accents removed and is right-padded with
            // spaces to the 60 characters of its field. The accountant's name is written as
            // stored.
            this._nomeRepresentante.Value = representante.Nome.NoAccents().PadRight(60, ' ');

            this._cpfRepresentante.Value = representante.CPF.NoSimbols().NoSpaces();

            this._dddRepresentante.Value = representante.FoneDDD.NoSimbols().NoSpaces(); ;

            this._foneRepresentante.Value = representante.Fone.NoSimbols().NoSpaces();

            this._ddFaxRepresentante.Value = representante.FaxDDD.NoSimbols().NoSpaces();

            this._faxRepresentante.Value = representante.Fax.NoSimbols().NoSpaces();

            this._emailRepresentante.Value = representante.Email;

            // The accountant fills the Responsável block. The document numbers have their symbols
            // and spaces removed, while the UF and the e-mail are copied unchanged.
            var contabilista = this._dctfStore.Contabilistas;

            this._nomeResponsavel.Value = contabilista.Nome;

            this._cpfReponsavel.Value = contabilista.Cpf.NoSimbols().NoSpaces(); ;

            this._crcResponsavel.Value = contabilista.Crc.NoSimbols().NoSpaces(); ;

            this._ufCrcResponsavel.Value = contabilista.Uf; ;

            this._dddFoneResponsavel.Value = contabilista.FoneDDD.NoSimbols().NoSpaces();

            this._foneResponsavel.Value = contabilista.Fone.NoSimbols().NoSpaces();

            this._emailResponsavel.Value = contabilista.Email;

            this.AppendLine(stringBuilder);
        }

        /// <summary>
        /// Satisfies IRegistroMovimentoDctf and delegates to Append, so the receitas list passed in
        /// is never read.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<MovDctfRegistro> receitas)
        {
            this.Append(stringBuilder);
        }
    }
}
