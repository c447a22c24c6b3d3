/*
 * Tests one ball's next step against a null-terminated list of candidate partners and finds where
 * along the step each contact begins. Both balls' directions are then turned as in an elastic
 * collision of equal masses. The list is rewritten in place to hold only the partners actually
 * struck. The step R is shortened to the earliest contact and then halved until the rounded end
 * position overlaps by at most one pixel. KgZsst_vorher carries the last partner between calls, so
 * a pair still touching does not bounce again.
 */
using System;
using static zenraTra.BASIS_GLOBALS;

namespace PPM
{
    // Kugelzusammenstoss: genauer Treffertest und Richtungsaenderung beider Kugeln
    [CLSCompliant(true)]
    public class PPMKUGELZSST
    {
        private readonly PPMOBILE_GLOBALS PPMGlobals;

        public PPMKUGELZSST(zenraTra.BASIS_GLOBALS BGlobals, PPMOBILE_GLOBALS PPMGlobals, PPMOBILE PPMobile)
        {
            this.PPMGlobals = PPMGlobals;   // PPMobile.PPMKgVw ist hier noch nicht gesetzt
        }

        public void Getroffen(PPMKUGEL[] KgGetroffen, int Kugel_d_Decke, ref Point3D Pos, ref Point3D R, ref PointF3D Bb_v, ref float Bb_v_Betrag, ref float KgZsImpulsiv, int Versuche_max, ref PPMKUGEL KgZsst_vorher)
        {
            int Kz, Treffer = 0;
            float h = Kugel_d_Decke / 2f, t_min = 1f;
            // Same centre rule as Mitte uses for partners.
            PointF3D M = new PointF3D(Pos.X + h, Pos.Y + h, Pos.Z - h);    // Kugelmitte vor dem Schritt
            PointF3D S = new PointF3D(R.X, R.Y, R.Z);
            // Coefficient a of |D + t·S|² = r², where t is the fraction of the step.
            float a = S.X * S.X + S.Y * S.Y + S.Z * S.Z;

            // Emptying the list means no hit is reported.
            if (a == 0f) { KgGetroffen[0] = null; return; }    // kein Schritt (Pause), kein Stoss

            // ### Genauer Test: erste Beruehrung auf dem Weg M .. M+R ###
            for (Kz = 0; KgGetroffen[Kz] != null; Kz++)
            {
                PPMKUGEL Partner = KgGetroffen[Kz];
                float r = (Kugel_d_Decke + Partner.Kugel_d_Decke) / 2f;
                PointF3D D = M - Mitte(Partner);
                float b = 2f * (D.X * S.X + D.Y * S.Y + D.Z * S.Z);
                float c = D.X * D.X + D.Y * D.Y + D.Z * D.Z - r * r;
                float t = -1f;

                // Only approaching pairs (b < 0) are solved, using the smaller root. For D =
                // (-10,0,0), S = (8,0,0) and r = 5: a = 64, b = -160, c = 75, and t = (160 −
                // 80)/128 = 0.625, so contact comes after 5 of the 8 pixels.
                if (c < 0f) t = 0f;                                 // steckt schon drin
                else if (b < 0f && b * b - 4f * a * c >= 0f)
                    t = (-b - (float)Math.Sqrt(b * b - 4f * a * c)) / (2f * a);

                if (Partner == KgZsst_vorher)                            // letzter Partner: nicht noch einmal abprallen
                {
                    // The previous partner is forgotten once this step no longer touches it.
                    if (t < 0f || t > 1f) KgZsst_vorher = null;
                    continue;
                }
                if (t < 0f || t > 1f) continue;

                // Normale von dieser Kugel zur getroffenen im Beruehrpunkt
                PointF3D n = Einheit(new PointF3D(-D.X - t * S.X, -D.Y - t * S.Y, -D.Z - t * S.Z), S);
                float s1 = PPMGlobals.Kv_impulsiv ? KgZsImpulsiv : 1f, s2 = PPMGlobals.Kv_impulsiv ? Partner.KgZsImpulsiv : 1f;
                PointF3D v1 = new PointF3D(Bb_v.X * s1, Bb_v.Y * s1, Bb_v.Z * s1);
                PointF3D v2 = new PointF3D(Partner.Bb_v.X * s2, Partner.Bb_v.Y * s2, Partner.Bb_v.Z * s2);
                float u1 = v1.X * n.X + v1.Y * n.Y + v1.Z * n.Z, u2 = v2.X * n.X + v2.Y * n.Y + v2.Z * n.Z;
                if (u1 - u2 <= 0f) continue;                        // entfernen sich schon

                // ### Elastischer Stoss gleicher Massen: Normalanteile tauschen ###
                v1 = new PointF3D(v1.X + (u2 - u1) * n.X, v1.Y + (u2 - u1) * n.Y, v1.Z + (u2 - u1) * n.Z);
                v2 = new PointF3D(v2.X + (u1 - u2) * n.X, v2.Y + (u1 - u2) * n.Y, v2.Z + (u1 - u2) * n.Z);
                // Only directions of length 1 are stored. A velocity that became zero takes −n, so
                // in the example this ball leaves along (-1,0,0).
                Bb_v = Einheit(v1, new PointF3D(-n.X, -n.Y, -n.Z));
                Bb_v_Betrag = 1f;
                Partner.Bb_v = Einheit(v2, n);
                Partner.Bb_v_Betrag = 1f;
                if (PPMGlobals.Kv_impulsiv)
                {
                    float Hz = KgZsImpulsiv; KgZsImpulsiv = Partner.KgZsImpulsiv; Partner.KgZsImpulsiv = Hz;
                }

                if (t < t_min) t_min = t;
                // Treffer never exceeds Kz, so compacting hits never overwrites an entry not yet
                // read.
                KgGetroffen[Treffer++] = Partner;
            }
            KgGetroffen[Treffer] = null;
            if (Treffer == 0) return;

            // ### Schritt bis zur Beruehrung kuerzen, gerundete Lage nachpruefen ###
            R.X = (int)(S.X * t_min); R.Y = (int)(S.Y * t_min); R.Z = (int)(S.Z * t_min);
            for (int Versuch = 0; Versuch < Versuche_max && (R.X != 0 || R.Y != 0 || R.Z != 0); Versuch++)
            {
                PointF3D Neu = new PointF3D(M.X + R.X, M.Y + R.Y, M.Z + R.Z);
                bool frei = true;
                for (Kz = 0; KgGetroffen[Kz] != null && frei; Kz++)
                {
                    PointF3D D = Neu - Mitte(KgGetroffen[Kz]);
                    float r = (Kugel_d_Decke + KgGetroffen[Kz].Kugel_d_Decke) / 2f;
                    frei = D.X * D.X + D.Y * D.Y + D.Z * D.Z >= (r - 1f) * (r - 1f);   // 1 Pixel Rundung erlaubt
                }
                if (frei) break;
                // For example, 5 → 2 → 1 → 0. The loop also stops at a zero step or after
                // Versuche_max tries.
                R.X /= 2; R.Y /= 2; R.Z /= 2;
            }
        }

        private static PointF3D Mitte(PPMKUGEL Kg)
        {
            float h = Kg.Kugel_d_Decke / 2f;
            return new PointF3D(Kg.Pos.X + h, Kg.Pos.Y + h, Kg.Pos.Z - h);
        }

        // Einheitsvektor; ein Nullvektor wird durch den (normierten) Ersatz vertreten
        private static PointF3D Einheit(PointF3D v, PointF3D Ersatz)
        {
            float l = (float)Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z);
            // Lengths below 1e-4 count as zero.
            if (l >= 1e-4f) return new PointF3D(v.X / l, v.Y / l, v.Z / l);
            l = (float)Math.Sqrt(Ersatz.X * Ersatz.X + Ersatz.Y * Ersatz.Y + Ersatz.Z * Ersatz.Z);
            return l >= 1e-4f ? new PointF3D(Ersatz.X / l, Ersatz.Y / l, Ersatz.Z / l) : new PointF3D(0f, 0f, 1f);
        }
    }
}
