using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows;
using Welteria.Tools;

namespace Welteria.Tools {
    /// <summary>
    /// Classe des Couleurs.
    /// </summary>
    public static class Couleur {
        #region Création de couleurs

        /// <summary>
        /// Créer une couleur à partir d'un code couleur au format HTML (ex : 0080C0).
        /// </summary>
        /// <returns>Une couleur</returns>
        public static System.Drawing.Color DepuisHtml( string codeCouleurHtml ) {
            return System.Drawing.Color.FromArgb(
                Convert.ToInt32( "0x" + codeCouleurHtml.Partie( 1, 2 ), 16 ),
                Convert.ToInt32( "0x" + codeCouleurHtml.Partie( 3, 2 ), 16 ),
                Convert.ToInt32( "0x" + codeCouleurHtml.Partie( 5, 2 ), 16 )
            );
        }
        /// <summary>
        /// Créer une couleur avec son code couleur ARGB. Format 0xAARRVVBB (ex : 0xFF0080C0).
        /// </summary>
        /// <param name="argb">Le code ARGB de la couleur.</param>
        /// <returns>La couleur initialisée à partir du code ARGB passé en parmètre.</returns>
        public static System.Drawing.Color DepuisArgb( uint argb ) {
            return System.Drawing.Color.FromArgb( (Int32)( argb >> 24 ), System.Drawing.Color.FromArgb( (Int32)( argb & 0x00ffffff ) ) );
        }
        /// <summary>
        /// Créer une couleur à partie d'une transparence, d'une teinte, d'une saturation, et d'une luminosité.
        /// </summary>
        /// <param name="transparence">Transparence de la couleur de 0 à 255</param>
        /// <param name="teinte">Teinte de la couleur de 0 à 360</param>
        /// <param name="saturation">Saturation de la couleur de 0 à 1</param>
        /// <param name="luminosite">Luminosité de la couleur de 0 à 1</param>
        /// <returns>Une couleur initialisée avec les parmètres passés</returns>
        public static System.Drawing.Color DepuisTSL( int transparence, float teinte, float saturation, float luminosite ) {
            if( transparence < 0 || transparence > 255 ) {
                throw new ArgumentOutOfRangeException( "transparence" );
            }
            if( teinte < 0 || teinte > 360 ) {
                throw new ArgumentOutOfRangeException( "teinte" );
            }
            if( saturation < 0 || saturation > 1 ) {
                throw new ArgumentOutOfRangeException( "saturation" );
            }
            if( luminosite < 0 || luminosite > 1 ) {
                throw new ArgumentOutOfRangeException( "luminosite" );
            }


            if( 0 == saturation ) {
                return System.Drawing.Color.FromArgb( transparence, Convert.ToInt32( luminosite * 255 ), Convert.ToInt32( luminosite * 255 ), Convert.ToInt32( luminosite * 255 ) );
            }


            float fMax, fMid, fMin;
            int iSextant, iMax, iMid, iMin;

            if( 0.5 < luminosite ) {
                fMax = ( luminosite - ( luminosite * saturation ) ) + saturation;
                fMin = ( luminosite + ( luminosite * saturation ) ) - saturation;
            }
            else {
                fMax = luminosite + ( luminosite * saturation );
                fMin = luminosite - ( luminosite * saturation );
            }

            iSextant = (int)Math.Floor( teinte / 60f );
            if( 300f <= teinte ) {
                teinte -= 360f;
            }

            teinte /= 60f;
            teinte -= 2f * (float)Math.Floor( ( ( iSextant + 1f ) % 6f ) / 2f );
            if( 0 == iSextant % 2 ) {
                fMid = ( teinte * ( fMax - fMin ) ) + fMin;
            }
            else {
                fMid = fMin - ( teinte * ( fMax - fMin ) );
            }

            iMax = Convert.ToInt32( fMax * 255 );
            iMid = Convert.ToInt32( fMid * 255 );
            iMin = Convert.ToInt32( fMin * 255 );

            switch( iSextant ) {
                case 1:
                    return System.Drawing.Color.FromArgb( transparence, iMid, iMax, iMin );
                case 2:
                    return System.Drawing.Color.FromArgb( transparence, iMin, iMax, iMid );
                case 3:
                    return System.Drawing.Color.FromArgb( transparence, iMin, iMid, iMax );
                case 4:
                    return System.Drawing.Color.FromArgb( transparence, iMid, iMin, iMax );
                case 5:
                    return System.Drawing.Color.FromArgb( transparence, iMax, iMin, iMid );
                default:
                    return System.Drawing.Color.FromArgb( transparence, iMax, iMid, iMin );
            }
        }

        #endregion

        /// <summary>
        /// Toutes les couleurs de couleurs grises de 5% à 90%.
        /// </summary>
        public static Color Gris5 = Color.FromArgb( 243, 243, 243 );
        public static Color Gris10 = Color.FromArgb( 230, 230, 230 );
        public static Color Gris15 = Color.FromArgb( 217, 217, 217 );
        public static Color Gris20 = Color.FromArgb( 204, 204, 204 );
        public static Color Gris30 = Color.FromArgb( 179, 179, 179 );
        public static Color Gris40 = Color.FromArgb( 153, 153, 153 );
        public static Color Gris50 = Color.FromArgb( 128, 128, 128 );
        public static Color Gris60 = Color.FromArgb( 102, 102, 102 );
        public static Color Gris70 = Color.FromArgb( 76, 76, 76 );
        public static Color Gris80 = Color.FromArgb( 51, 51, 51 );
        public static Color Gris90 = Color.FromArgb( 25, 25, 25 );
    }
}
