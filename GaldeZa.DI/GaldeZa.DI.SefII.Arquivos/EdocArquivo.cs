/*
 * Builds the eDoc_SEFII file for the extract of fiscal documents. CreateFile loads the store's
 * movement and, when the store's content type is ExtratoDocumentosFiscais, calls AddBloco for
 * bloco 0, then bloco C, then bloco 9 before the base Arquivo writes the file. Each bloco holds a
 * tree of records built from the shared IStoreSef, with an opening record, its children and a
 * closing record that is given the opening record. Bloco 9 is built last, and its 9900 and 9999
 * records receive this Arquivo itself.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SefII.Bloco0;
using GaldeZa.DI.SefII.Bloco9;
using GaldeZa.DI.SefII.BlocoC;
using GaldeZa.DI.SefII.TabelaExternas;

namespace GaldeZa.DI.SefII.Arquivos
{
	public class EdocArquivo : Arquivo
	{
		readonly IStoreSef _store;

		/// <summary>
		/// The base is given the name eDoc_SEFII and the flag true. A null store is rejected at
		/// once, so CreateFile never runs without one.
		/// </summary>
		public EdocArquivo( IStoreSef store ) : base( "eDoc_SEFII", true )
		{
			if ( store == null )
			{
				throw new ArgumentNullException( "store", "Parametro não pode ser nulo" );
			}
			
			_store = store;
		}

		public override string CreateFile( string pPath, string cnpjOrCpf )
		{
			// The movement is loaded before any record is constructed from the store, and the
			// blocos are attached before the base call writes the file; each call to CreateFile
			// repeats both steps.
			_store.LoadMoviment();
			AddBlocos( _store );
			return base.CreateFile( pPath, cnpjOrCpf );
		}

	#region [ privates methods ]

		private void AddBlocos(IStoreSef storeSef)
		{
			// For any other content type no bloco is added here, and the base still creates the
			// file.
			if ( storeSef.ConteudoArquivo == ConteudoArquivoSefEnum.ExtratoDocumentosFiscais )
			{
				AddRecordsForEDoc(storeSef);
			}
		}

		private void AddRecordsForEDoc( IStoreSef storeSef )
		{
			Bloco bloco0;
			bloco0 = AddBloco( new Bloco
				{
					Registros = new List<IRegistro>()
				}
			);
			var reg0000 = new Registro0000( storeSef );
			var reg0001 = new Registro0001();
			var reg0005 = new Registro0005( storeSef );
			var reg0030 = new Registro0030( storeSef );
			var reg0100 = new Registro0100( storeSef );
			var reg0150 = new Registro0150( storeSef );
			var reg0200 = new Registro0200( storeSef );
			var reg0205 = new Registro0205( storeSef );
			var reg0210 = new Registro0210( storeSef );
			var reg0400 = new Registro0400( storeSef );
			var reg0450 = new Registro0450( storeSef );
			var reg0455 = new Registro0455();
			var reg0460 = new Registro0460( storeSef );
			var reg0465 = new Registro0465( storeSef );
			var reg0470 = new Registro0470( storeSef );
			// Record 0001 and the closing 0990 sit under 0000, and 0990 is given 0000 itself.
			// Items 0205 and 0210 attach to 0200, and norm 0455 attaches to 0450, through their
			// own add methods rather than the Registros list.
			reg0000.Registros.Add( reg0001 );
			reg0000.Registros.Add( new Registro0990( reg0000 ) );
			reg0001.Registros.Add( reg0005 );
			reg0001.Registros.Add( reg0030 );
			reg0001.Registros.Add( reg0100 );
			reg0001.Registros.Add( reg0150 );
			reg0001.Registros.Add( reg0200 );
			reg0001.Registros.Add( reg0400 );
			reg0001.Registros.Add( reg0450 );
			reg0200.AddRecordItem( reg0205 );
			reg0200.AddRecordItem( reg0210 );
			reg0450.AddRecordNorma( reg0455 );
			bloco0.Registros.Add( reg0000 );
			AddBlocoC( storeSef );
			AddBloco9();
		}

		private void AddBlocoC(IStoreSef storeSef)
		{
			Bloco blocoC;
			RegistroC020 regC020;
			RegistroC040 regC040;
			RegistroC300 regC300;
			RegistroC310 regC310;
			RegistroC550 regC550;
			RegistroC560 regC560;
			RegistroC600 regC600;
			RegistroC605 regC605;
			RegistroC610 regC610;
			RegistroC615 regC615;
			blocoC = AddBloco(new Bloco
				{
					Registros = new List<IRegistro>()
				}
			);
			var regC001 = new RegistroC001();
			regC020 = new RegistroC020( storeSef );
			regC040 = new RegistroC040();
			regC300 = new RegistroC300( storeSef );
			regC310 = new RegistroC310();
			regC550 = new RegistroC550( storeSef );
			regC560 = new RegistroC560();
			regC600 = new RegistroC600( storeSef );
			regC605 = new RegistroC605();
			regC610 = new RegistroC610();
			regC615 = new RegistroC615();
			// C020, C550 and C600 sit directly under C001. Their detail records are linked with
			// AppendRegistroMovimentoFilho, placing C310 under C300 under C020 and C615 under C610
			// under C600.
			regC001.Registros.Add( regC020 );
			regC001.Registros.Add( regC550 );
			regC001.Registros.Add( regC600 );
			regC020.AppendRegistroMovimentoFilho( regC040 );
			regC020.AppendRegistroMovimentoFilho( regC300 );
			regC300.AppendRegistroMovimentoFilho( regC310 );
			regC550.AppendRegistroMovimentoFilho( regC560 );
			regC600.AppendRegistroMovimentoFilho( regC605 );
			regC600.AppendRegistroMovimentoFilho( regC610 );
			regC610.AppendRegistroMovimentoFilho( regC615 );
			blocoC.Registros.Add( regC001 );
			blocoC.Registros.Add( new RegistroC990( regC001 ) );
		}

		private void AddBloco9()
		{
			Bloco block9;
			block9 = AddBloco(new Bloco
				{
					Registros = new List<IRegistro>()
				}
			);
			var reg9001 = new Registro9001( new Registro9900( this ) );
			var reg9990 = new Registro9990( reg9001 );
			var reg9999 = new Registro9999( this );
			block9.Registros = new List<IRegistro>
			{
				reg9001,
				reg9990,
				reg9999,
			};
		}

		#endregion
	}
}
