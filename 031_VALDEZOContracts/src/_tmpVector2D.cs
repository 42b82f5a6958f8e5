namespace SellaVia.Math { public class Vector2D { public double X, Y; public Vector2D(){} public Vector2D(double x, double y){X=x;Y=y;} } }
