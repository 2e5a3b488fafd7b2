/*
 * 5×5 colour matrix for hue, saturation and brightness, in the row-vector form of GDI+: a colour
 * (r, g, b, a, 1) times the matrix gives the new colour, the fifth row adding offsets. Each change
 * multiplies the matrix, so changes add up in the order they are made. The same matrix either goes
 * to ImageAttributes through ToColorMatrix or transforms one colour at a time.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Welteria.Tools
{
	public class QColorMatrix
	{
		#region Attributs

		/// <summary>Poids de luminance du rouge, du vert et du bleu</summary>
		private const float LumR = 0.3086f;
		private const float LumG = 0.6094f;
		private const float LumB = 0.0820f;

		private float[,] _m = Identite();

		#endregion

		#region Méthodes

		private static float[,] Identite()
		{
			var m = new float[5, 5];
			for (var i = 0; i < 5; i++)
				m[i, i] = 1;
			return m;
		}

		private void Multiplier(float[,] matrice)
		{
			var resultat = new float[5, 5];
			for (var i = 0; i < 5; i++)
				for (var j = 0; j < 5; j++)
					for (var k = 0; k < 5; k++)
						resultat[i, j] += _m[i, k] * matrice[k, j];
			_m = resultat;
		}

		/// <summary>Tourne la teinte d'un angle en degrés, en gardant la luminance</summary>
		public void RotateHue(float degres)
		{
			var angle = degres * Math.PI / 180;
			var c = (float)Math.Cos(angle);
			var s = (float)Math.Sin(angle);
			var m = Identite();
			m[0, 0] = 0.213f + c * 0.787f - s * 0.213f;
			m[1, 0] = 0.715f - c * 0.715f - s * 0.715f;
			m[2, 0] = 0.072f - c * 0.072f + s * 0.928f;
			m[0, 1] = 0.213f - c * 0.213f + s * 0.143f;
			m[1, 1] = 0.715f + c * 0.285f + s * 0.140f;
			m[2, 1] = 0.072f - c * 0.072f - s * 0.283f;
			m[0, 2] = 0.213f - c * 0.213f - s * 0.787f;
			m[1, 2] = 0.715f - c * 0.715f + s * 0.715f;
			m[2, 2] = 0.072f + c * 0.928f + s * 0.072f;
			Multiplier(m);
		}

		/// <summary>Saturation : 0 donne du gris, 1 ne change rien, au-delà les couleurs s'avivent</summary>
		public void SetSaturation2(float saturation)
		{
			var m = Identite();
			var reste = 1 - saturation;
			for (var j = 0; j < 3; j++)
			{
				m[0, j] = reste * LumR;
				m[1, j] = reste * LumG;
				m[2, j] = reste * LumB;
				m[j, j] += saturation;
			}
			Multiplier(m);
		}

		/// <summary>Luminosité ajoutée à chaque composante (de -1 à 1)</summary>
		public void SetBrightness(float luminosite)
		{
			var m = Identite();
			m[4, 0] = m[4, 1] = m[4, 2] = luminosite;
			Multiplier(m);
		}

		public ColorMatrix ToColorMatrix()
		{
			var lignes = new float[5][];
			for (var i = 0; i < 5; i++)
			{
				lignes[i] = new float[5];
				for (var j = 0; j < 5; j++)
					lignes[i][j] = _m[i, j];
			}
			return new ColorMatrix(lignes);
		}

		/// <summary>Transforme un vecteur (r, g, b, a) de composantes entre 0 et 1 ; normaliser les ramène entre 0 et 1</summary>
		public float[] TransformVector(float[] vecteur, bool normaliser)
		{
			var resultat = new float[4];
			for (var j = 0; j < 4; j++)
			{
				var valeur = _m[4, j];
				for (var i = 0; i < 4; i++)
					valeur += vecteur[i] * _m[i, j];
				resultat[j] = normaliser ? Math.Max(0, Math.Min(1, valeur)) : valeur;
			}
			return resultat;
		}

		public static float[] Color2Vector(Color couleur)
		{
			return new[] { couleur.R / 255f, couleur.G / 255f, couleur.B / 255f, couleur.A / 255f };
		}

		public static Color Vector2Color(float[] vecteur)
		{
			Func<float, int> octet = v => (int)Math.Round(Math.Max(0, Math.Min(1, v)) * 255);
			return Color.FromArgb(octet(vecteur[3]), octet(vecteur[0]), octet(vecteur[1]), octet(vecteur[2]));
		}

		#endregion
	}
}
