/*
 * Builds the SEFII file for fiscal controls. CreateFile loads the store's movement and, when
 * ConteudoArquivo is ControlesFiscais, registers bloco 0, bloco F and bloco 9 in that order before
 * the base Arquivo writes the file. All records share the one IStoreSef, and each bloco is a tree
 * under an opening record that ends with a closing record given that opening record.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SefII.Bloco0;
using GaldeZa.DI.SefII.Bloco9;
using GaldeZa.DI.SefII.BlocoF;
using GaldeZa.DI.SefII.TabelaExternas;

namespace GaldeZa.DI.SefII.Arquivos
{
	public class LancamentoControleFiscais : Arquivo
	{
		readonly IStoreSef _store;

		public LancamentoControleFiscais( IStoreSef storeSef ) : base( "SEFII", true )
		{
			// Rejects a null store, so CreateFile can rely on _store.
			if ( storeSef == null )
			{
				throw new ArgumentNullException( "store", "Parâmetro não pode ser nulo" );
			}
			_store = storeSef;
		}

		public override string CreateFile( string pPath, string cnpjOrCpf )
		{
			// Loading first means every record below is built after the store holds the movement.
			// The base call comes last so it sees the added blocos.
			_store.LoadMoviment();
			AddBlocos( _store );
			return base.CreateFile( pPath, cnpjOrCpf );
		}

		#region [ privates methods ]

		private void AddBlocos(IStoreSef storesef)
		{
			// Only ControlesFiscais content adds blocos; any other value leaves them untouched.
			if ( storesef.ConteudoArquivo == ConteudoArquivoSefEnum.ControlesFiscais )
			{
				AddRecordsForControles(storesef);
			}
		}

		private void AddRecordsForControles( IStoreSef storesef )
		{
			Bloco bloco0;
			bloco0 = AddBloco( new Bloco
				{
					Registros = new List<IRegistro>()
				}
			);
			Registro0000 reg0000 = new Registro0000( storesef );
			Registro0001 reg0001 = new Registro0001();
			Registro0005 reg0005 = new Registro0005( storesef );
			Registro0025 reg0025 = new Registro0025( storesef );
			Registro0030 reg0030 = new Registro0030( storesef );
			Registro0100 reg0100 = new Registro0100( storesef );
			Registro0150 reg0150 = new Registro0150( storesef );
			Registro0400 reg0400 = new Registro0400( storesef );
			Registro0450 reg0450 = new Registro0450( storesef );
			Registro0455 reg0455 = new Registro0455();
			Registro0460 reg0460 = new Registro0460( storesef );
			Registro0465 reg0465 = new Registro0465( storesef );
			Registro0470 reg0470 = new Registro0470( storesef );
			// Bloco 0 has the same records and links as in LaIcmsArquivo: 0001 and the closing
			// 0990 under 0000, and norm 0455 attached to 0450.
			reg0000.Registros.Add( reg0001 );
			reg0000.Registros.Add( new Registro0990( reg0000 ) );
			reg0001.Registros.Add( reg0005 );
			reg0001.Registros.Add( reg0025 );
			reg0001.Registros.Add( reg0030 );
			reg0001.Registros.Add( reg0100 );
			reg0001.Registros.Add( reg0150 );
			reg0001.Registros.Add( reg0400 );
			reg0001.Registros.Add( reg0450 );
			reg0450.AddRecordNorma( reg0455 );
			bloco0.Registros.Add( reg0000 );
			AddBlocoF( storesef );
			AddBloco9();
		}

		private void AddBlocoF(IStoreSef storesef)
		{
			Bloco blocoF;
			RegistroF020 regF020;
			RegistroF025 regF025;
			RegistroF030 regF030;
			RegistroF035 regF035;
			blocoF = AddBloco(new Bloco
				{
					Registros = new List<IRegistro>()
				}
			);
			var regF001 = new RegistroF001();
			regF020 = new RegistroF020( storesef );
			regF025 = new RegistroF025( storesef );
			regF030 = new RegistroF030();
			regF035 = new RegistroF035();
			// F020 is the only record under F001. F025, F030 and F035 become its children in that
			// order, and F990 closes the bloco given F001.
			regF001.Registros.Add( regF020 );
			regF020.AppendRegistroMovimentoFilho( regF025 );
			regF020.AppendRegistroMovimentoFilho( regF030 );
			regF020.AppendRegistroMovimentoFilho( regF035 );
			blocoF.Registros.Add( regF001 );
			blocoF.Registros.Add( new RegistroF990( regF001 ) );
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
