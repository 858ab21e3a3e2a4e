/*
 * A rectangular grid of doubles, fixed in size when it is built, read and written through the
 * two-index indexer. The product operator multiplies two matrices with the usual row-by-column
 * sum. Inverse copies this matrix into a work matrix and starts a second one as the identity. It
 * then applies every row swap, row scaling and row subtraction to both, and returns the second one
 * once the work matrix has been reduced to the identity. SwapRows is the only helper, and Inverse
 * calls it on both matrices in the same step.
 */
namespace WelnoNix.ColorScience.Calculations
{
    /// <summary>
    /// A dense matrix of doubles with the product and the inverse the colour calculations need.
    /// </summary>
    public class Matrix
    {
        /// <summary>
        /// Sized once by the constructor and filled with zeros; its dimensions are the only record
        /// of Rows and Cols.
        /// </summary>
        private double[,] values;

        public Matrix(int rows, int cols)
        {
            values = new double[rows, cols];
        }

        private int Rows { get { return values.GetLength(0); } }
        private int Cols { get { return values.GetLength(1); } }

        /// <summary>
        /// Indices are not checked here, so an index outside the constructed size throws the
        /// array's own IndexOutOfRangeException.
        /// </summary>
        public double this[int row, int col]
        {
            get { return values[row, col]; }
            set { values[row, col] = value; }
        }

        /// <summary>
        /// Gauss-Jordan elimination with partial pivoting on a copy; this matrix is left as it is.
        /// A singular matrix gives infinite or NaN entries rather than an exception.
        /// </summary>
        public Matrix Inverse()
        {
            // Only Rows is read, so the matrix is treated as n by n.
            int n = Rows;
            Matrix a = new Matrix(n, n);
            Matrix inv = new Matrix(n, n);
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    a[i, j] = this[i, j];
                }
                // inv starts as the identity; because every row operation on a is repeated on inv,
                // inv holds the inverse once a has become the identity.
                inv[i, i] = 1;
            }
            for (int col = 0; col < n; col++)
            {
                // Partial pivoting picks the row at or below col with the largest absolute entry
                // in this column. For example, with a[0,0] = 0 and a[1,0] = 3, row 1 becomes the
                // pivot, which avoids dividing by the zero.
                int pivot = col;
                for (int row = col + 1; row < n; row++)
                {
                    if (System.Math.Abs(a[row, col]) > System.Math.Abs(a[pivot, col]))
                    {
                        pivot = row;
                    }
                }
                // The swap is made even when pivot equals col; swapping a row with itself leaves
                // it unchanged.
                a.SwapRows(col, pivot);
                inv.SwapRows(col, pivot);
                double p = a[col, col];
                for (int j = 0; j < n; j++)
                {
                    // The whole pivot row is divided, including a[col, col], which becomes 1. This
                    // lets the loop below clear the column with the plain factor f.
                    a[col, j] /= p;
                    inv[col, j] /= p;
                }
                for (int row = 0; row < n; row++)
                {
                    // f is read before the row changes. Subtracting f times the pivot row zeroes
                    // this entry: with row [2, 5] and pivot row [1, 0.5], f = 2 gives [0, 4].
                    double f = a[row, col];
                    // The pivot row must not be subtracted from itself, and a row whose entry is
                    // already 0 would not change.
                    if (row == col || f == 0)
                    {
                        continue;
                    }
                    for (int j = 0; j < n; j++)
                    {
                        a[row, j] -= f * a[col, j];
                        inv[row, j] -= f * inv[col, j];
                    }
                }
            }
            return inv;
        }

        private void SwapRows(int r1, int r2)
        {
            // Every column is swapped, so the whole row moves.
            for (int j = 0; j < Cols; j++)
            {
                double t = values[r1, j];
                values[r1, j] = values[r2, j];
                values[r2, j] = t;
            }
        }

        public static Matrix operator *(Matrix left, Matrix right)
        {
            // The result has left.Rows rows and right.Cols columns, and the inner sum runs over
            // left.Cols. A 2×3 times a 3×1 gives a 2×1; if right has fewer rows than left has
            // columns, the indexer throws.
            Matrix product = new Matrix(left.Rows, right.Cols);
            for (int i = 0; i < left.Rows; i++)
            {
                for (int j = 0; j < right.Cols; j++)
                {
                    double sum = 0;
                    for (int k = 0; k < left.Cols; k++)
                    {
                        sum += left[i, k] * right[k, j];
                    }
                    product[i, j] = sum;
                }
            }
            return product;
        }
    }
}
