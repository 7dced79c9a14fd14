/*
 * Writes LCDPR register 0040, one line per property record held in the store's 0000 register, each
 * followed by the output of every child register for that property. The constructor fixes the
 * field set and turns off the line delimiter; Append fills the shared field objects from each
 * record, adds to the store's register count and emits the line.
 */
using GaldeZa.DI.Lcdpr.Layout.Campos;
using GaldeZa.DI.Lcdpr.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Settings;
using TaxOne.Tipos;

namespace GaldeZa.DI.Lcdpr.Layout.Bloco0 {
	public class Registro0040 : RegistroLcdpr {
		private readonly ILcdprStore _lcdprStore;

		/// <summary>
		/// These field objects are reused for every record; Append reassigns all sixteen on each
		/// pass, so a field left unassigned would keep the previous record's value.
		/// </summary>
		readonly NumericoZeroEsquerdaLcpr _LcdprImovelId = new NumericoZeroEsquerdaLcpr("LcdprImovelId", 3, true, true, 0, true);
		readonly Alpha _Pais = new Alpha("Pais", 2);
		readonly Alpha _Moeda = new Alpha("Moeda", 3);
		readonly Alpha _Cafir = new Alpha("Cafir", 8);
		readonly Alpha _Caepf = new Alpha("Caepf", 14);
		readonly Alpha _Ie = new Alpha("Ie", 14);
		readonly Alpha _NomeImovel = new Alpha("NomeImovel", 50);
		readonly Alpha _Endereco = new Alpha("Endereco", 150);
		readonly Alpha _Numero = new Alpha("Numero", 6);
		readonly Alpha _Complemento = new Alpha("Complemento", 50);
		readonly Alpha _Bairro = new Alpha("Bairro", 50);
		readonly Alpha _UF = new Alpha("UF", 2);
		readonly Alpha _CodigoMunicipio = new Alpha("CodigoMunicipio", 7);
		readonly NumericoZeroEsquerdaLcpr _Cep = new NumericoZeroEsquerdaLcpr("Cep", 8, true, true, 0, true);
		readonly Numerico _TipoExploracaoImovel = new Numerico("TipoExploracaoImovel", 1, isMandatory: true);
		readonly NumericoLcdpr _ParticipacaoPercentual = new NumericoLcdpr("ParticipacaoPercentual", 5, true, true, 2);

		public Registro0040(ILcdprStore lcdprStore) : base("0040") {
			_lcdprStore = lcdprStore;
			// Set before the fields are added, in the constructor, so it holds for every line this
			// register writes.
			NotIncludeLineDelimiter = true;
			AddFields();
        }

		private void AddFields() {
			this.AddField(_LcdprImovelId);
			this.AddField(_Pais);
			this.AddField(_Moeda);
			this.AddField(_Cafir);
			this.AddField(_Caepf);
			this.AddField(_Ie);
			this.AddField(_NomeImovel);
			this.AddField(_Endereco);
			this.AddField(_Numero);
			this.AddField(_Complemento);
			this.AddField(_Bairro);
			this.AddField(_UF);
			this.AddField(_CodigoMunicipio);
			this.AddField(_Cep);
			this.AddField(_TipoExploracaoImovel);
			this.AddField(_ParticipacaoPercentual);
		}

        #region Appendables

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {
			foreach(LcdprRegistro0040 register in _lcdprStore.LcdprRegistro0000.lcdprRegistro0040) {
				// Adds one to the store total per property record, before its line is written; two
				// records add two.
				_lcdprStore.QuantidadeRegistros++;
				_LcdprImovelId.Value = register.LcdprImovelId;
				_Pais.Value = register.Pais;
				_Moeda.Value = register.Moeda;
				// Only Cafir, Caepf and Ie go through NoSimbols before assignment; the other text
				// fields are taken as stored.
				_Cafir.Value = register.Cafir.NoSimbols();
				_Caepf.Value = register.Caepf.NoSimbols();
				_Ie.Value = register.Ie.NoSimbols();
				_NomeImovel.Value = register.NomeImovel;
				_Endereco.Value = register.Endereco;
				_Numero.Value = register.Numero;
				_Complemento.Value = register.Complemento;
				_Bairro.Value = register.Bairro;
				_UF.Value = register.Uf;
				_CodigoMunicipio.Value = register.CodMunicipio;
				_Cep.Value = register.Cep;
				_TipoExploracaoImovel.Value = register.TipoExploracao;
				_ParticipacaoPercentual.Value = register.Percentual;

				AppendLine(stringBuilder);

				// Each child receives the property id as its parent key, and its output follows
				// this property's line before the next record is written.
				foreach(IRegistro child in Registros) {
					child.Append(stringBuilder, register.LcdprImovelId);
				}
			}
		}
        #endregion
    }
}
