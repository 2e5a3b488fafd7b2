using System;

namespace Welteria.Tools {
    /// <summary>
    /// Classe dédiée aux calculs divers.
    /// </summary>
    public static class Calcul {
        /// <summary>
        /// Calcule la longueur de la diagonale d'un triangle rectangle à partir de la
        /// longueur des deux côtés qui forment l'angle.
        /// </summary>
        /// <param name="longueur1">Longueur du premier côté de l'angle droit.</param>
        /// <param name="longueur2">Longueur du deuxième côté de l'angle droit.</param>
        /// <returns>Longueur de l'hypothénuse du triangle rectangle</returns>
        public static double CalculerLongueurDiagonale( double longueur1, double longueur2 ) {
            return Math.Sqrt( Math.Pow( longueur1, 2 ) + Math.Pow( longueur2, 2 ) );
        }
        /// <summary>
        /// Arrondi un double à un entier le plus proche.
        /// </summary>
        /// <param name="nombre">Nombre à arrondir.</param>
        /// <returns>Entier le plus proche.</returns>
        public static int Arrondir( double nombre ) {
            return (int)Math.Round( nombre );
        }
    }
}
