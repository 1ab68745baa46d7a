using System;
using MelraVex.MathLib.IPPLibrary;

namespace MelraVex.MathLib.MatrixAlgebra
{
    public static class Matrix
    {
        /// <summary>
        /// Перемножение всех элементов матрицы на конкретное значение
        /// </summary>
        /// <param name="source">Матрица</param>
        /// <param name="val">Множитель</param>
        /// <param name="dest">Результирующая матрица</param>
        /// <remarks>
        /// 1. source, result - матрицы типа float размерностью w*h
        /// (размерности матриц должны совпадать)
        /// 2. val - множитель типа float
        /// 3. 1 <= перемножение <= 3 элементы в строке матрицы <= 3520
        /// (ввиду того, что используются технологии IPP)
        /// </remarks>
        public static void MatrixMulValue(float[,] source, float val, float[,] dest)
        {
            if (source == null || dest == null)
                throw new Exception("Одна из матриц не создана!");
            if (source.GetLength(0) != dest.GetLength(0) ||
                source.GetLength(1) != dest.GetLength(1))
                throw new Exception("Массивы имеют разную размерность!");
            int w = source.GetLength(1);
            int h = source.GetLength(0);
            int sizeof_pix = 4;
            // The native routine takes strides in bytes: a row is w*4 bytes and one element is 4
            // bytes. For w = 5 the row stride is 20.
            IppStatus stat = SmallMatrixes.ippmMul_mc_32f(source, w * sizeof_pix, sizeof_pix, val, dest, w * sizeof_pix, sizeof_pix, w, h);
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
            return;
        }
        /// <summary>
        /// Перемножение всех элементов матрицы на конкретное значение
        /// </summary>
        /// <param name="source">Матрица</param>
        /// <param name="val">Множитель</param>
        /// <param name="dest">Результирующая матрица</param>
        /// <remarks>
        /// 1. source, result - матрицы типа double размерностью w*h
        /// (размерности матриц должны совпадать)
        /// 2. val - множитель типа double
        /// 3. 1 <= перемножение <= 3 элементы в строке матрицы <= 1760
        /// (ввиду того, что используются технологии IPP)
        /// </remarks>
        public static void MatrixMulValue(double[,] source, double val, double[,] dest)
        {
            if (source == null || dest == null)
                throw new Exception("Одна из матриц не создана!");
            if (source.GetLength(0) != dest.GetLength(0) ||
                source.GetLength(1) != dest.GetLength(1))
                throw new Exception("Массивы имеют разную размерность!");
            int w = source.GetLength(1);
            int h = source.GetLength(0);
            int sizeof_pix = 8;
            // The strides are in bytes: a row is w*8 bytes and one element is 8 bytes. For w = 5
            // the row stride is 40.
            IppStatus stat = SmallMatrixes.ippmMul_mc_64f(source, w * sizeof_pix, sizeof_pix, val, dest, w * sizeof_pix, sizeof_pix, w, h);
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
            return;
        }
        /// <summary>
        /// Перемножение матрицы на вектор
        /// </summary>
        /// <param name="Matrix">Матрица</param>
        /// <param name="srcVector">Вектор-множитель</param>
        /// <param name="dstVector">Результирующий вектор</param>
        /// <remarks>
        /// 1. Matrix - матрица <см> элементами типа float размерностью w*h</см>
        /// 2. srcVector, dstVector - векторы типа float w - размерностью
        /// (число столбцов матрицы должно совпадать с размерностью прямого вектора,
        /// а число строк матрица должно совпадать с размерностью вектора результирующего)
        /// 3. 1 <= перемножение <= 3 элементы в строке матрицы <= 3520
        /// (ввиду того, что используются технологии IPP)
        /// </remarks>
        public static void MatrixMulVector(float[,] Matrix, float[] srcVector, float[] dstVector)
        {
            if (Matrix == null || srcVector == null || dstVector == null)
                throw new Exception("Матрица или один из векторов не создан!");
            if (srcVector.Length != Matrix.GetLength(1))
                throw new Exception("Вектор источник имеет неправильную размерность!");
            if (dstVector.Length != Matrix.GetLength(0))
                throw new Exception("Вектор цель имеет неправильную размерность!");
            int w = Matrix.GetLength(1);
            int h = Matrix.GetLength(0);
            int sizeof_pix = 4;
            // The width w is passed both as the matrix column count and as the source vector
            // length, which the checks above make equal.
            IppStatus stat = SmallMatrixes.ippmMul_mv_32f(Matrix, w * sizeof_pix, sizeof_pix, w, h, srcVector, sizeof_pix, w, dstVector, sizeof_pix);
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
            return;
        }
        /// <summary>
        /// Перемножение матрицы на вектор
        /// </summary>
        /// <param name="Matrix">Матрица</param>
        /// <param name="srcVector">Вектор-множитель</param>
        /// <param name="dstVector">Результирующий вектор</param>
        /// <remarks>
        /// 1. Matrix - матрица <см> элементами типа double размерностью w*h</см>
        /// 2. srcVector, dstVector - векторы типа double w - размерностью
        /// (число столбцов матрицы должно совпадать с размерностью прямого вектора,
        /// а число строк матрица должно совпадать с размерностью вектора результирующего)
        /// 3. 1 <= перемножение <= 3 элементы в строке матрицы <= 1760
        /// (ввиду того, что используются технологии IPP)
        /// </remarks>
        public static void MatrixMulVector(double[,] Matrix, double[] srcVector, double[] dstVector)
        {
            if (Matrix == null || srcVector == null || dstVector == null)
                throw new Exception("Матрица или один из векторов не создан!");
            if (srcVector.Length != Matrix.GetLength(1))
                throw new Exception("Вектор источник имеет неправильную размерность!");
            if (dstVector.Length != Matrix.GetLength(0))
                throw new Exception("Вектор цель имеет неправильную размерность!");
            int w = Matrix.GetLength(1);
            int h = Matrix.GetLength(0);
            int sizeof_pix = 8;
            // The width w is passed both as the matrix column count and as the source vector
            // length, which the checks above make equal.
            IppStatus stat = SmallMatrixes.ippmMul_mv_64f(Matrix, w * sizeof_pix, sizeof_pix, w, h, srcVector, sizeof_pix, w, dstVector, sizeof_pix);
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
            return;
        }

        /// <summary>
        /// Векторное произведение матриц
        /// </summary>
        /// <param name="Matrix1"></param>
        /// <param name="Matrix2"></param>
        /// <param name="MatrixDest"></param>
        /// <remarks>
        /// 1. Matrix1 - матрица размерностью w1*h1
        /// 2. Matrix2 - матрица размерностью w2*h2
        /// 3. MatrixDest - матрица размерностью w2*h1
        /// 4. w1 - w2, h2 - h1
        /// </remarks>
        public static void MatrixMulMatrix(float[,] Matrix1, float[,] Matrix2, float[,] MatrixDest)
        {
            if (Matrix1 == null || Matrix2 == null || MatrixDest == null)
                throw new Exception("Матрица или один из векторов не создан!");
            if (Matrix2.GetLength(0) != Matrix1.GetLength(1))
                throw new Exception("Число столбцов первой матрицы должно равняться числу строк второй!");
            if (MatrixDest.GetLength(0) != Matrix1.GetLength(0) || MatrixDest.GetLength(1) != Matrix2.GetLength(1))
                throw new Exception("Число строк целевой матрицы долно равняться числу строк первой матрицы, а число "
                    + "столбцов - числу столбцов второй матрицы!");
            int sizeof_pix = 4;
            // The arguments follow the order expected by the native call for each operand: data,
            // row stride in bytes, element stride, width (columns), then height (rows).
            IppStatus stat = SmallMatrixes.ippmMul_mm_32f(Matrix1, sizeof_pix * Matrix1.GetLength(1), sizeof_pix,
                Matrix1.GetLength(1), Matrix1.GetLength(0), Matrix2, sizeof_pix * Matrix2.GetLength(1), sizeof_pix,
                Matrix2.GetLength(1), Matrix2.GetLength(0), MatrixDest, sizeof_pix * MatrixDest.GetLength(1), sizeof_pix);
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
            return;
        }

        /// <summary>
        /// Векторное произведение матриц
        /// </summary>
        /// <param name="Matrix1"></param>
        /// <param name="Matrix2"></param>
        /// <param name="MatrixDest"></param>
        /// <remarks>
        /// 1. Matrix1 - матрица размерностью w1*h1
        /// 2. Matrix2 - матрица размерностью w2*h2
        /// 3. MatrixDest - матрица размерностью w2*h1
        /// 4. w1 - w2, h2 - h1
        /// </remarks>
        public static void MatrixMulMatrix(double[,] Matrix1, double[,] Matrix2, double[,] MatrixDest)
        {
            if (Matrix1 == null || Matrix2 == null || MatrixDest == null)
                throw new Exception("Матрица или один из векторов не создан!");
            if (Matrix2.GetLength(0) != Matrix1.GetLength(1))
                throw new Exception("Число столбцов первой матрицы должно равняться числу строк второй!");
            if (MatrixDest.GetLength(0) != Matrix1.GetLength(0) || MatrixDest.GetLength(1) != Matrix2.GetLength(1))
                throw new Exception("Число строк целевой матрицы долно равняться числу строк первой матрицы, а число "
                    + "столбцов - числу столбцов второй матрицы!");
            int sizeof_pix = 8;
            IppStatus stat = SmallMatrixes.ippmMul_mm_64f(Matrix1, sizeof_pix * Matrix1.GetLength(1), sizeof_pix,
                Matrix1.GetLength(1), Matrix1.GetLength(0), Matrix2, sizeof_pix * Matrix2.GetLength(1), sizeof_pix,
                Matrix2.GetLength(1), Matrix2.GetLength(0), MatrixDest, sizeof_pix * MatrixDest.GetLength(1), sizeof_pix);
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
            return;
        }

        /// <summary>
        /// Векторное произведение матриц, одна из которых транспонирована
        /// </summary>
        /// <param name="Matrix"></param>
        /// <param name="TranspMatrix"></param>
        /// <param name="MatrixDest"></param>
        /// <remarks>
        /// 1. Matrix - матрица размерностью w1*h1
        /// 2. TranspMatrix - матрица размерностью w2*h2
        /// 3. MatrixDest - матрица размерностью h2*h1
        /// 4. w1 - w2, h1 - h2 (размерности в опорной системе координат - учитывая,
        /// что TranspMatrix транспортирована)
        /// </remarks>
        public static void MatrixMulTranspMatrix(float[,] Matrix, float[,] TranspMatrix, float[,] MatrixDest)
        {
            if (Matrix == null || TranspMatrix == null || MatrixDest == null)
                throw new Exception("Матрица или один из векторов не создан!");
            // Both operands must have the same shape, because the second one is used transposed.
            // The result is therefore h by h, where h is the row count of either operand.
            if (TranspMatrix.GetLength(0) != Matrix.GetLength(0))
                throw new Exception("Число строк первой матрицы должно равняться числу строк второй!");
            if (TranspMatrix.GetLength(1) != Matrix.GetLength(1))
                throw new Exception("Число столбцов первой матрицы должно равняться числу столбцов второй!");
            if (MatrixDest.GetLength(0) != Matrix.GetLength(0) || MatrixDest.GetLength(1) != TranspMatrix.GetLength(0))
                throw new Exception("Число строк целевой матрицы долно равняться числу строк первой матрицы, а число "
                    + "столбцов - числу столбцов второй матрицы!");
            int sizeof_pix = 4;
            IppStatus stat = SmallMatrixes.ippmMul_mt_32f(Matrix, sizeof_pix * Matrix.GetLength(1), sizeof_pix,
                Matrix.GetLength(1), Matrix.GetLength(0), TranspMatrix, sizeof_pix * TranspMatrix.GetLength(1), sizeof_pix,
                TranspMatrix.GetLength(1), TranspMatrix.GetLength(0), MatrixDest, sizeof_pix * MatrixDest.GetLength(1), sizeof_pix);
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
            return;
        }

        /// <summary>
        /// Векторное произведение матриц, одна из которых транспонирована
        /// </summary>
        /// <param name="Matrix"></param>
        /// <param name="TranspMatrix"></param>
        /// <param name="MatrixDest"></param>
        /// <remarks>
        /// 1. Matrix - матрица размерностью w1*h1
        /// 2. TranspMatrix - матрица размерностью w2*h2
        /// 3. MatrixDest - матрица размерностью h2*h1
        /// 4. w1 - w2, h1 - h2 (размерности в опорной системе координат - учитывая,
        /// что TranspMatrix транспортирована)
        /// </remarks>
        public static void MatrixMulTranspMatrix(double[,] Matrix, double[,] TranspMatrix, double[,] MatrixDest)
        {
            if (Matrix == null || TranspMatrix == null || MatrixDest == null)
                throw new Exception("Матрица или один из векторов не создан!");
            // Both operands must have the same shape, because the second one is used transposed.
            // The result is therefore h by h, where h is the row count of either operand.
            if (TranspMatrix.GetLength(0) != Matrix.GetLength(0))
                throw new Exception("Число строк первой матрицы должно равняться числу строк второй!");
            if (TranspMatrix.GetLength(1) != Matrix.GetLength(1))
                throw new Exception("Число столбцов первой матрицы должно равняться числу столбцов второй!");
            if (MatrixDest.GetLength(0) != Matrix.GetLength(0) || MatrixDest.GetLength(1) != TranspMatrix.GetLength(0))
                throw new Exception("Число строк целевой матрицы долно равняться числу строк первой матрицы, а число "
                    + "столбцов - числу столбцов второй матрицы!");
            int sizeof_pix = 8;
            IppStatus stat = SmallMatrixes.ippmMul_mt_64f(Matrix, sizeof_pix * Matrix.GetLength(1), sizeof_pix,
                Matrix.GetLength(1), Matrix.GetLength(0), TranspMatrix, sizeof_pix * TranspMatrix.GetLength(1), sizeof_pix,
                TranspMatrix.GetLength(1), TranspMatrix.GetLength(0), MatrixDest, sizeof_pix * MatrixDest.GetLength(1), sizeof_pix);
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
            return;
        }

        /// <summary>
        /// Сумма матриц
        /// </summary>
        /// <param name="Matrix1"></param>
        /// <param name="Matrix2"></param>
        /// <param name="MatrixDest"></param>
        /// <remarks>
        /// 1. Matrix1, Matrix2, MatrixDest - матрицы размерностью w*h
        /// </remarks>
        public static void MatrixAddMatrix(float[,] Matrix1, float[,] Matrix2, float[,] MatrixDest)
        {
            if (Matrix1 == null || Matrix2 == null || MatrixDest == null)
                throw new Exception("Одна из матриц не создана!");
            if (Matrix1.GetLength(0) != Matrix2.GetLength(0) || Matrix1.GetLength(1) != Matrix2.GetLength(1))
                throw new Exception("Размерности слагаемых должны быть одинаковы!");
            if (MatrixDest.GetLength(0) != Matrix1.GetLength(0) || MatrixDest.GetLength(1) != Matrix1.GetLength(1))
                throw new Exception("Размерность целевой матрицы должна совпадать с размерностью слагаемых!");
            int sizeof_pix = 4;
            // The width and height are passed last and taken from Matrix1; the checks above make
            // all three matrices the same shape.
            IppStatus stat = SmallMatrixes.ippmAdd_mm_32f(Matrix1, sizeof_pix * Matrix1.GetLength(1), sizeof_pix,
                Matrix2, sizeof_pix * Matrix2.GetLength(1), sizeof_pix, MatrixDest, sizeof_pix * MatrixDest.GetLength(1),
                sizeof_pix, Matrix1.GetLength(1), Matrix1.GetLength(0));
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
            return;
        }

        /// <summary>
        /// Сумма матриц
        /// </summary>
        /// <param name="Matrix1"></param>
        /// <param name="Matrix2"></param>
        /// <param name="MatrixDest"></param>
        /// <remarks>
        /// 1. Matrix1, Matrix2, MatrixDest - матрицы размерностью w*h
        /// </remarks>
        public static void MatrixAddMatrix(double[,] Matrix1, double[,] Matrix2, double[,] MatrixDest)
        {
            if (Matrix1 == null || Matrix2 == null || MatrixDest == null)
                throw new Exception("Одна из матриц не создана!");
            if (Matrix1.GetLength(0) != Matrix2.GetLength(0) || Matrix1.GetLength(1) != Matrix2.GetLength(1))
                throw new Exception("Размерности слагаемых должны быть одинаковы!");
            if (MatrixDest.GetLength(0) != Matrix1.GetLength(0) || MatrixDest.GetLength(1) != Matrix1.GetLength(1))
                throw new Exception("Размерность целевой матрицы должна совпадать с размерностью слагаемых!");
            int sizeof_pix = 8;
            IppStatus stat = SmallMatrixes.ippmAdd_mm_64f(Matrix1, sizeof_pix * Matrix1.GetLength(1), sizeof_pix,
                Matrix2, sizeof_pix * Matrix2.GetLength(1), sizeof_pix, MatrixDest, sizeof_pix * MatrixDest.GetLength(1),
                sizeof_pix, Matrix1.GetLength(1), Matrix1.GetLength(0));
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
            return;
        }
        /// <summary>
        /// Разность матриц
        /// </summary>
        /// <param name="Matrix1">Уменьшаемое</param>
        /// <param name="Matrix2">Вычитаемое</param>
        /// <param name="MatrixDest">Результат</param>
        /// <remarks>
        /// 1. Matrix1, Matrix2, MatrixDest - матрицы размерностью w*h
        /// (должны совпадать)
        /// 2. 1 <= перемножение <= 3 элементы в строке матрицы <= 3520
        /// (ввиду того, что используются технологии IPP)
        /// </remarks>
        public static void MatrixSubMatrix(float[,] Matrix1, float[,] Matrix2, float[,] MatrixDest)
        {
            if (Matrix1 == null || Matrix2 == null || MatrixDest == null)
                throw new Exception("Одна из матриц не создана!");
            if (Matrix1.GetLength(0) != Matrix2.GetLength(0) || Matrix1.GetLength(1) != Matrix2.GetLength(1))
                throw new Exception("Размерности слагаемых должны быть одинаковы!");
            if (MatrixDest.GetLength(0) != Matrix1.GetLength(0) || MatrixDest.GetLength(1) != Matrix1.GetLength(1))
                throw new Exception("Размерность целевой матрицы должна совпадать с размерностью слагаемых!");
            int sizeof_pix = 4;
            IppStatus stat = SmallMatrixes.ippmSub_mm_32f(Matrix1, sizeof_pix * Matrix1.GetLength(1), sizeof_pix,
                Matrix2, sizeof_pix * Matrix2.GetLength(1), sizeof_pix, MatrixDest, sizeof_pix * MatrixDest.GetLength(1),
                sizeof_pix, Matrix1.GetLength(1), Matrix1.GetLength(0));
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
            return;
        }
        /// <summary>
        /// Разность матриц
        /// </summary>
        /// <param name="Matrix1">Уменьшаемое</param>
        /// <param name="Matrix2">Вычитаемое</param>
        /// <param name="MatrixDest">Результат</param>
        /// <remarks>
        /// 1. Matrix1, Matrix2, MatrixDest - матрицы размерностью w*h
        /// (должны совпадать)
        /// 2. 1 <= перемножение <= 3 элементы в строке матрицы <= 1760
        /// (ввиду того, что используются технологии IPP)
        /// </remarks>
        public static void MatrixSubMatrix(double[,] Matrix1, double[,] Matrix2, double[,] MatrixDest)
        {
            if (Matrix1 == null || Matrix2 == null || MatrixDest == null)
                throw new Exception("Одна из матриц не создана!");
            if (Matrix1.GetLength(0) != Matrix2.GetLength(0) || Matrix1.GetLength(1) != Matrix2.GetLength(1))
                throw new Exception("Размерности слагаемых должны быть одинаковы!");
            if (MatrixDest.GetLength(0) != Matrix1.GetLength(0) || MatrixDest.GetLength(1) != Matrix1.GetLength(1))
                throw new Exception("Размерность целевой матрицы должна совпадать с размерностью слагаемых!");
            int sizeof_pix = 8;
            IppStatus stat = SmallMatrixes.ippmSub_mm_64f(Matrix1, sizeof_pix * Matrix1.GetLength(1), sizeof_pix,
                Matrix2, sizeof_pix * Matrix2.GetLength(1), sizeof_pix, MatrixDest, sizeof_pix * MatrixDest.GetLength(1),
                sizeof_pix, Matrix1.GetLength(1), Matrix1.GetLength(0));
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
            return;
        }

        /// <summary>
        /// Транспонирование матриц
        /// </summary>
        /// <param name="source">Исходная матрица</param>
        /// <param name="dest">Транспонированная матрица</param>
        /// <remarks>
        /// 1. source - матрица с элементами типа float, результат - матрица в того же типа размерностью wxh
        /// 2. 1 <= ширина матрицы source <= 440
        /// (ввиду того, что используются технологии IPP)
        /// </remarks>
        public static void MatrixTranspon(float[,] source, float[,] dest)
        {
            if (source == null || dest == null)
                throw new Exception("Один из массивов не создан!");
            if (source.GetLength(0) != dest.GetLength(1))
                throw new Exception("Число столбцов целевой матрицы должной равняться числу строк исходной!");
            if (source.GetLength(1) != dest.GetLength(0))
                throw new Exception("Число строк целевой матрицы должной равняться числу столбцов исходной!");
            // An empty matrix returns before native code is called, because there is no element to
            // point at.
            if (source.GetLength(0) == 0 || source.GetLength(1) == 0)
                return;
            int w = source.GetLength(1);
            int h = source.GetLength(0);
            int sizeof_pix = 4;
            IppStatus stat = SmallMatrixes.ippmTranspose_m_32f(source, sizeof_pix * w, sizeof_pix, w, h, dest, sizeof_pix * dest.GetLength(1), sizeof_pix);
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
        }
        /// <summary>
        /// Транспонирование матриц
        /// </summary>
        /// <param name="source">Исходная матрица</param>
        /// <param name="dest">Транспонированная матрица</param>
        /// <remarks>
        /// 1. source - матрица с элементами типа double, результат - матрица в того же типа размерностью wxh
        /// 2. 1 <= ширина матрицы source <= 880
        /// (ввиду того, что используются технологии IPP)
        /// </remarks>
        public static void MatrixTranspon(double[,] source, double[,] dest)
        {
            if (source == null || dest == null)
                throw new Exception("Один из массивов не создан!");
            if (source.GetLength(0) != dest.GetLength(1))
                throw new Exception("Число столбцов целевой матрицы должной равняться числу строк исходной!");
            if (source.GetLength(1) != dest.GetLength(0))
                throw new Exception("Число строк целевой матрицы должной равняться числу столбцов исходной!");
            if (source.GetLength(0) == 0 || source.GetLength(1) == 0)
                return;
            int w = source.GetLength(1);
            int h = source.GetLength(0);
            int sizeof_pix = 8;
            IppStatus stat = SmallMatrixes.ippmTranspose_m_64f(source, sizeof_pix * w, sizeof_pix, w, h, dest, sizeof_pix * dest.GetLength(1), sizeof_pix);
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
        }
        /// <summary>
        /// Инверсия квадратной матрицы
        /// </summary>
        /// <param name="source">Исходная матрица</param>
        /// <param name="dest">Обратная матрица</param>
        public static void InvertMatrix(float[,] source, float[,] dest)
        {
            if (source == null || dest == null)
                throw new Exception("Один из массивов не создан!");
            if (source.GetLength(0) != source.GetLength(1))
                throw new Exception("Матрица-источник должна быть квадратной!");
            if (source.GetLength(0) != dest.GetLength(0) || source.GetLength(1) != dest.GetLength(1))
                throw new Exception("Матрица-цель должна быть такого же размера как и матрица-источник!");
            int n = source.GetLength(0);
            // ONE and NULL are only the values 1 and 0 used to build the unit vectors.
            const float ONE = (float)1.00, NULL = (float)0.00;
            float[,] lu = new float[n, n];			// матрица для хранения разложения матрицы source
            int[] p = new int[n];						// хранение перестановок строк при LU-разложении
            // The factorization is done once and reused for every column of the inverse; each
            // SolveLU call only does the substitution against the stored LU and pivot.
            LUDecomposit(source, lu, p);			// LU-декомпозиция матрицы source
            float[] x = new float[n];				// вектор в СЛАУ A*x = b
            float[] column = new float[n];			// вектор для хранения очередного столбца матрицы dest
            // Пошагово решаем уравнение A*X = I
            for (int j = 0; j < n; j++)
            {
                // Сначала b является столбцом матрицы I. На последующих j-ых шагах 
                // Вычисления мы присваиваем x[j-1] также значение nil
                if (j == 0)
                    x[0] = ONE;
                else
                {
                    x[j - 1] = NULL;
                    x[j] = ONE;
                }
                // The solution of A*column = e_j is column j of the inverse, so it is copied into
                // dest column by column, not row by row.
                SolveLU(lu, x, p, column);		// column - очередной столбец матрицы dest.
                for (int i = 0; i < column.Length; i++)
                    dest[i, j] = column[i];			// запись полученного столбца в матрицу dest
            }
        }
        /// <summary>
        /// Инверсия квадратной матрицы
        /// </summary>
        /// <param name="source">Исходная матрица</param>
        /// <param name="dest">Обратная матрица</param>
        public static void InvertMatrix(double[,] source, double[,] dest)
        {
            if (source == null || dest == null)
                throw new Exception("Один из массивов не создан!");
            if (source.GetLength(0) != source.GetLength(1))
                throw new Exception("Матрица-источник должна быть квадратной!");
            if (source.GetLength(0) != dest.GetLength(0) || source.GetLength(1) != dest.GetLength(1))
                throw new Exception("Матрица-цель должна быть такого же размера как и матрица-источник!");
            int n = source.GetLength(0);
            const double ONE = 1.00, NULL = 0.00;
            double[,] lu = new double[n, n];			// матрица для хранения разложения матрицы source
            int[] p = new int[n];						// хранение перестановок строк при LU-разложении
            // The factorization is done once and reused for every column of the inverse; each
            // SolveLU call only does the substitution against the stored LU and pivot.
            LUDecomposit(source, lu, p);			// LU-декомпозиция матрицы source
            double[] x = new double[n];				// вектор в СЛАУ A*x = b
            double[] column = new double[n];			// вектор для хранения очередного столбца матрицы dest
            // Пошагово решаем уравнение A*X = I
            for (int j = 0; j < n; j++)
            {
                // Сначала b является столбцом матрицы I. На последующих j-ых шагах 
                // Вычисления мы присваиваем x[j-1] также значение nil
                if (j == 0)
                    x[0] = ONE;
                else
                {
                    x[j - 1] = NULL;
                    x[j] = ONE;
                }
                // The solution of A*column = e_j is column j of the inverse, so it is copied into
                // dest column by column, not row by row.
                SolveLU(lu, x, p, column);		// column - очередной столбец матрицы dest.
                for (int i = 0; i < column.Length; i++)
                    dest[i, j] = column[i];			// запись полученного столбца в матрицу dest
            }
        }

        /// <summary>
        /// Вычисление собственных значений
        /// матрицы общего вида
        /// </summary>
        /// <param name="source"></param>
        /// <param name="eigenValuesRe"></param>
        /// <param name="eigenValuesIm"></param>
        public static unsafe void EigenValues(double[,] source, double[] eigenValuesRe, double[] eigenValuesIm)
        {
            // n is taken from the row count and the matrix is passed as n by n. There are no null
            // or shape checks here, so eigenValuesRe and eigenValuesIm must each hold at least n
            // entries.
            int n = source.GetLength(0);
            IppStatus stat;
            int bufferSize = 0;
            // The native routine needs a scratch buffer whose size it reports itself, so the size
            // query must come before the buffer is allocated.
            stat = SmallMatrixes.ippmEigenValuesVectorsGetBufSize_64f(n, out bufferSize);
            double[] buffer = new double[bufferSize];
            // Pinning &x[0] throws on empty arrays, so every array here must have at least one
            // element. Pinning keeps the managed data from moving while native code reads and
            // writes it.
            fixed (double* pSrc = &source[0, 0],
                    pEigenValuesRe = &eigenValuesRe[0],
                    pEigenValuesIm = &eigenValuesIm[0],
                    pBuffer = &buffer[0])
                stat = SmallMatrixes.ippmEigenValues_m_64f(
                            pSrc, n * 8, 8,
                            pEigenValuesRe, pEigenValuesIm, n,
                            pBuffer);
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
        }

        /// <summary>
        /// Вычисление определителя матрицы
        /// </summary>
        /// <param name="squareMatrix">Квадратная матрица</param>
        /// <param name="widthHeight">Размерность</param>
        /// <param name="beginIndex">Индекс начального элемента для подмассива</param>
        /// <returns>Значение определителя</returns>
        public static unsafe float Determinant(float[] squareMatrix, int widthHeight, int beginIndex = 0)
        {
            // The flat array must hold n*n elements starting at beginIndex, which lets a block
            // inside a larger array be used. For widthHeight = 3 and beginIndex = 2 the array
            // needs at least 11 elements.
            if (widthHeight * widthHeight + beginIndex > squareMatrix.Length) throw new ArgumentException("Указанная размерность матрицы превышает размеры исходного массива");
            // The scratch space passed to the native routine holds n*n + n elements; for n = 3
            // that is 12 floats.
            float[] buffer = new float[widthHeight * widthHeight + widthHeight];
            // The determinant is written through a pointer, so it goes into a one-element array
            // that can be pinned.
            float[] det = new float[1];
            IppStatus stat;
            int sizeof_pix = 4;
            fixed (float* pDet = &det[0], pBuffer = &buffer[0], pMat = &squareMatrix[beginIndex])
                stat = SmallMatrixes.ippmDet_m_32f(
                            pMat, sizeof_pix * widthHeight, sizeof_pix, widthHeight,
                            pBuffer,
                            pDet);
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
            return det[0];
        }
        /// <summary>
        /// Вычисление определителя матрицы
        /// </summary>
        /// <param name="squareMatrix">Квадратная матрица</param>
        /// <param name="widthHeight">Размерность</param>
        /// <param name="beginIndex">Индекс начального элемента для подмассива</param>
        /// <returns>Значение определителя</returns>
        public static unsafe double Determinant(double[] squareMatrix, int widthHeight, int beginIndex = 0)
        {
            // The flat array must hold n*n elements starting at beginIndex; for widthHeight = 3
            // and beginIndex = 2 the array needs at least 11 elements.
            if (widthHeight * widthHeight + beginIndex > squareMatrix.Length) throw new ArgumentException("Указанная размерность матрицы превышает размеры исходного массива");
            // The scratch space passed to the native routine holds n*n + n elements; for n = 3
            // that is 12 doubles.
            double[] buffer = new double[widthHeight * widthHeight + widthHeight];
            double[] det = new double[1];
            IppStatus stat;
            int sizeof_pix = 8;
            fixed (double* pDet = &det[0], pBuffer = &buffer[0], pMat = &squareMatrix[beginIndex])
                stat = SmallMatrixes.ippmDet_m_64f(
                            pMat, sizeof_pix * widthHeight, sizeof_pix, widthHeight,
                            pBuffer,
                            pDet);
            if (stat != IppStatus.NoErr) throw new Exception("Ошибка при выполнении процедуры IPP!");
            return det[0];
        }

        /// <summary>
        /// Разложение квадратичной матрицы по формуле LU = PS
        /// </summary>
        /// <param name="source">Разложимая матрица</param>
        /// <param name="LU">Матрица разложения</param>
        /// <param name="pivot">Массив перестановок строк</param>
        /// <remarks>
        /// 1. source, LU - квадратные матрицы с элементами типа float
        /// 2. размерность pivot - N, где N - размерность source
        /// </remarks>
        public static void LUDecomposit(float[,] source, float[,] LU, int[] pivot)
        {
            if (source == null || LU == null || pivot == null)
                throw new Exception("Один из массивов не создан!");
            if (source.GetLength(0) != source.GetLength(1))
                throw new Exception("Раскладываемая матрица не квадратная!");
            if (LU.GetLength(0) != LU.GetLength(1))
                throw new Exception("Матрица результата не квадратная!");
            if (pivot.Length != source.GetLength(0))
                throw new Exception("Вектор диаональных элементов имеет неверный размер!");
            if (source.GetLength(0) != LU.GetLength(0))
                throw new Exception("Матрицы должны иметь одинаковый размер!");
            // An empty matrix returns early, so the native routine is never called with size zero.
            if (source.GetLength(0) == 0)
                return;
            int sizeof_pix = 4;
            // pivot receives the row permutation that SolveLU needs later. Keep pivot and LU
            // together, since neither is usable without the other.
            IppStatus stat = SmallMatrixes.ippmLUDecomp_m_32f(source, sizeof_pix * source.GetLength(1), sizeof_pix, pivot, LU, sizeof_pix * LU.GetLength(1), sizeof_pix, source.GetLength(0));
            if (stat != IppStatus.NoErr)
                throw new Exception("Ошибка при выполнении процедуры IPP!");
        }
        /// <summary>
        /// Разложение квадратичной матрицы по формуле LU = PS
        /// </summary>
        /// <param name="source">Разложимая матрица</param>
        /// <param name="LU">Матрица разложения</param>
        /// <param name="pivot">Массив перестановок строк</param>
        /// <remarks>
        /// 1. source, LU - квадратные матрицы с элементами типа double
        /// 2. размерность pivot - N, где N - размерность source
        /// </remarks>
        public static void LUDecomposit(double[,] source, double[,] LU, int[] pivot)
        {
            if (source == null || LU == null || pivot == null)
                throw new Exception("Один из массивов не создан!");
            if (source.GetLength(0) != source.GetLength(1))
                throw new Exception("Раскладываемая матрица не квадратная!");
            if (LU.GetLength(0) != LU.GetLength(1))
                throw new Exception("Матрица результата не квадратная!");
            if (pivot.Length != source.GetLength(0))
                throw new Exception("Вектор диаональных элементов имеет неверный размер!");
            if (source.GetLength(0) != LU.GetLength(0))
                throw new Exception("Матрицы должны иметь одинаковый размер!");
            if (source.GetLength(0) == 0)
                return;
            int sizeof_pix = 8;
            IppStatus stat = SmallMatrixes.ippmLUDecomp_m_64f(source, sizeof_pix * source.GetLength(1), sizeof_pix, pivot, LU, sizeof_pix * LU.GetLength(1), sizeof_pix, source.GetLength(0));
            if (stat != IppStatus.NoErr)
                throw new Exception("Ошибка при выполнении процедуры IPP!");
        }

        /// <summary>
        /// Разложение Холецкого
        /// </summary>
        /// <param name="source"></param>
        /// <param name="L"></param>
        /// <remarks>
        /// 1. source, L - квадратные матрицы с элементами типа double
        /// </remarks>
        public static unsafe void CholeskyDecomposit(double[,] source, double[,] L)
        {
            if (source == null || L == null)
                throw new Exception("Один из массивов не создан!");
            if (source.GetLength(0) != source.GetLength(1))
                throw new Exception("Раскладываемая матрица не квадратная!");
            if (L.GetLength(0) != L.GetLength(1))
                throw new Exception("Матрица результата не квадратная!");

            if (source.GetLength(0) != L.GetLength(0))
                throw new Exception("Матрицы должны иметь одинаковый размер!");
            if (source.GetLength(0) == 0)
                return;
            int sizeof_pix = 8;
            IppStatus stat;
            // The arrays are pinned so that native code can work on their storage directly. The
            // earlier check for an empty matrix matters here, because &source[0, 0] would throw on
            // an empty array.
            fixed (double* pSrc = &source[0, 0], pDst = &L[0, 0])
                stat = SmallMatrixes.ippmCholeskyDecomp_m_64f(pSrc, sizeof_pix * source.GetLength(1), sizeof_pix,
                    pDst, sizeof_pix * L.GetLength(1), sizeof_pix, source.GetLength(0));
            if (stat != IppStatus.NoErr)
                throw new Exception("Ошибка при выполнении процедуры IPP!");
            // After the decomposition, each nonzero diagonal entry of L is replaced by its
            // reciprocal. A zero entry is left as zero.
            for (int i = 0; i < L.GetLength(0); i++)
                if (L[i, i] != 0.0)
                    L[i, i] = 1 / L[i, i];
        }

        /// <summary>
        /// Решение системы L*U*x = P*b
        /// </summary>
        /// <param name="LU">Разложение</param>
        /// <param name="b">Вектор свободных членов</param>
        /// <param name="pivot">Массив перестановок строк</param>
        /// <param name="x">Вектор результата</param>
        public static void SolveLU(float[,] LU, float[] b, int[] pivot, float[] x)
        {
            if (LU == null || b == null || pivot == null || x == null)
                throw new Exception("Один из массивов не создан!");
            if (LU.GetLength(0) != LU.GetLength(1))
                throw new Exception("Матрица системы должна быть квадратной!");
            if (pivot.Length != LU.GetLength(0))
                throw new Exception("Вектор диагональных элементов имеет неверный размер!");
            if (b.Length != LU.GetLength(0))
                throw new Exception("Вектор правой части имеет неверный размер!");
            if (x.Length != LU.GetLength(0))
                throw new Exception("Вектор решения имеет неверный размер!");
            // An empty system returns before native code is called, leaving x unchanged.
            if (LU.GetLength(0) == 0)
                return;
            int sizeof_pix = 4;
            // The pivot must be the one produced by LUDecomposit together with this LU. A
            // different permutation gives a solution to a different system.
            IppStatus stat = SmallMatrixes.ippmLUBackSubst_mv_32f(LU, sizeof_pix * LU.GetLength(1), sizeof_pix, pivot, b, sizeof_pix, x, sizeof_pix, LU.GetLength(0));
        }
        /// <summary>
        /// Решение системы L*U*x = P*b
        /// </summary>
        /// <param name="LU">Разложение</param>
        /// <param name="b">Вектор свободных членов</param>
        /// <param name="pivot">Массив перестановок строк</param>
        /// <param name="x">Вектор результата</param>
        public static void SolveLU(double[,] LU, double[] b, int[] pivot, double[] x)
        {
            if (LU == null || b == null || pivot == null || x == null)
                throw new Exception("Один из массивов не создан!");
            if (LU.GetLength(0) != LU.GetLength(1))
                throw new Exception("Матрица системы должна быть квадратной!");
            if (pivot.Length != LU.GetLength(0))
                throw new Exception("Вектор диагональных элементов имеет неверный размер!");
            if (b.Length != LU.GetLength(0))
                throw new Exception("Вектор правой части имеет неверный размер!");
            if (x.Length != LU.GetLength(0))
                throw new Exception("Вектор решения имеет неверный размер!");
            if (LU.GetLength(0) == 0)
                return;
            int sizeof_pix = 8;
            IppStatus stat = SmallMatrixes.ippmLUBackSubst_mv_64f(LU, sizeof_pix * LU.GetLength(1), sizeof_pix, pivot, b, sizeof_pix, x, sizeof_pix, LU.GetLength(0));
        }

        /// <summary>
        /// Алгоритм Левинсона для нахождения коэффициентов предсказания на основе данных сигнала
        /// Версия для одного сигнала
        /// </summary>
        /// <param name="T">Массив данных сигнала</param>
        /// <param name="A">Результат: коэффициенты предсказания</param>
        /// <param name="p">Ошибка предсказания</param>
        public static void Levinson(double[] T, out double[] A, out double p)
        {
            // The order of the predictor equals T.Length, and T[0] is the zero-lag correlation
            // that seeds the prediction error. An empty T fails on the first index.
            int n = T.Length;
            A = new double[n]; double[] XX = new double[n];
            // A[0] and XX[0] are both set to 1 and index 0 is never written in the loop, so after
            // any number of buffer swaps the leading coefficient stays 1.
            A[0] = 1.0; XX[0] = 1.0; p = T[0];
            for (int k = 1; k < n; k++)
            {
                double r = 0.0;
                double[] temp;
                for (int j = 0; j < k; j++)
                    r += A[j] * T[k - j];
                // r is the reflection coefficient for order k. With T = [2, 1]: r = -(1*1)/2 =
                // -0.5, then p = 2*(1 - 0.25) = 1.5 and A becomes [1, -0.5].
                r = -r / p;
                // The error shrinks by (1 - r*r) at every order, so it keeps its sign while |r| <
                // 1. A p of zero makes the next division produce infinity or NaN.
                p *= (1.0 - r * r);
                // The new coefficients are built in XX from the old A only, because A[j] and
                // A[k-j] must both hold the previous order's values while the update runs.
                for (int j = 1; j <= k; j++)
                    XX[j] = A[j] + r * A[k - j];
                // The arrays are swapped instead of copied, so A ends up holding the newest order.
                // The returned array may be either of the two allocations.
                temp = A;
                A = XX;
                XX = temp;
            }
        }


        /// <summary>
        /// Нахождение ранга матрицы методом Гаусса
        /// </summary>
        /// <param name="matrix">Матрица</param>
        public static int Rank(float[,] matrix)
        {
            // The tolerance decides when a pivot counts as zero. It is looser here than in the
            // double overload (1E-8) because float has less precision.
            const double eps = 1E-5;
            // The caller's matrix is reduced in place and its contents are overwritten. Pass a
            // copy if the original is still needed.
            int h = matrix.GetLength(0), w = matrix.GetLength(1);
            int diagonalLength = Math.Min(h, w);
            int rank;
            for (int i = 0; i < diagonalLength; i++)
            {
                // A near-zero pivot is replaced by searching the pivot's column and those to its
                // right, from the pivot's row down, for an entry larger than eps. The first one found is moved onto the
                // diagonal by swapping one row and one column.
                if (Math.Abs(matrix[i, i]) <= eps)
                {
                    bool changed = false;
                    int hPos = -1; int wPos = -1;
                    // The outer loop stops after the first column that has a usable entry, and the
                    // inner break stops at the first usable row in that column.
                    for (int iw = i; (iw < w) && !changed; iw++)
                    {
                        for (int ih = i; ih < h; ih++)
                            if (Math.Abs(matrix[ih, iw]) > eps)
                            {
                                changed = true;
                                hPos = ih;
                                wPos = iw;
                                break;
                            }
                    }

                    if (hPos == -1 || wPos == -1)
                        continue;           // нет ненулевого элемента для перестановки

                    float tmp;
                    // The row swap and the column swap together bring matrix[hPos, wPos] to
                    // position [i, i]. Swapping columns does not change the rank.
                    for (int j = 0; j < w; j++)             // перестановка строк
                    {
                        tmp = matrix[i, j];
                        matrix[i, j] = matrix[hPos, j];
                        matrix[hPos, j] = tmp;
                    }

                    for (int k = 0; k < h; k++)             // перестановка столбцов
                    {
                        tmp = matrix[k, i];
                        matrix[k, i] = matrix[k, wPos];
                        matrix[k, wPos] = tmp;
                    }
                }

                // Dividing the pivot row by its diagonal entry makes that entry 1. The final count
                // relies on this, since it counts diagonal entries near 1 rather than nonzero
                // rows.
                float div = matrix[i, i];
                for (int ih = 0; ih < w; ih++)              // деление строки на элемент главной диагонали
                    matrix[i, ih] /= div;

                // Only the rows below the pivot are eliminated; the rows above it keep their
                // values.
                for (int jh = i + 1; jh < h; jh++)
                {
                    float coef = matrix[jh, i];
                    for (int jw = 0; jw < w; jw++)
                        matrix[jh, jw] += -coef * matrix[i, jw];
                }
            }

            rank = 0;				// собственно само вычисление ранга (по теории - число ненулевых строк)
            // A diagonal entry counts toward the rank only if it lies within eps of 1 after
            // normalisation.
            for (int i = 0; i < diagonalLength; i++)
                if (Math.Abs(matrix[i, i] - 1) <= eps)
                    rank++;
            // A result of zero is reported as 1, so an all-zero matrix gives 1, not 0.
            return rank == 0 ? 1 : rank;
        }
        /// <summary>
        /// Нахождение ранга матрицы методом Гаусса
        /// </summary>
        /// <param name="matrix">Матрица</param>
        public static int Rank(double[,] matrix)
        {
            // The tolerance decides when a pivot counts as zero. It is tighter than in the float
            // overload (1E-5) because double has more precision.
            const double eps = 1E-8;
            // The caller's matrix is reduced in place and its contents are overwritten. Pass a
            // copy if the original is still needed.
            int h = matrix.GetLength(0), w = matrix.GetLength(1);
            int diagonalLength = Math.Min(h, w);
            int rank;
            for (int i = 0; i < diagonalLength; i++)
            {
                // A near-zero pivot is replaced by searching the pivot's column and those to its
                // right, from the pivot's row down, for an entry larger than eps. The first one found is moved onto the
                // diagonal by swapping one row and one column.
                if (Math.Abs(matrix[i, i]) <= eps)
                {
                    bool changed = false;
                    int hPos = -1; int wPos = -1;
                    for (int iw = i; (iw < w) && !changed; iw++)
                    {
                        for (int ih = i; ih < h; ih++)
                            if (Math.Abs(matrix[ih, iw]) > eps)
                            {
                                changed = true;
                                hPos = ih;
                                wPos = iw;
                                break;
                            }
                    }

                    if (hPos == -1 || wPos == -1)
                        continue;           // нет ненулевого элемента для перестановки

                    double tmp;
                    // The row swap and the column swap together bring matrix[hPos, wPos] to
                    // position [i, i]. Swapping columns does not change the rank.
                    for (int j = 0; j < w; j++)             // перестановка строк
                    {
                        tmp = matrix[i, j];
                        matrix[i, j] = matrix[hPos, j];
                        matrix[hPos, j] = tmp;
                    }

                    for (int k = 0; k < h; k++)             // перестановка столбцов
                    {
                        tmp = matrix[k, i];
                        matrix[k, i] = matrix[k, wPos];
                        matrix[k, wPos] = tmp;
                    }
                }

                // Dividing the pivot row by its diagonal entry makes that entry 1. The final count
                // relies on this, since it counts diagonal entries near 1 rather than nonzero
                // rows.
                double div = matrix[i, i];
                for (int ih = 0; ih < w; ih++)              // деление строки на элемент главной диагонали
                    matrix[i, ih] /= div;

                for (int jh = i + 1; jh < h; jh++)
                {
                    double coef = matrix[jh, i];
                    for (int jw = 0; jw < w; jw++)
                        matrix[jh, jw] += -coef * matrix[i, jw];
                }
            }

            rank = 0;				// собственно само вычисление ранга (по теории - число ненулевых строк)
            // A diagonal entry counts toward the rank only if it lies within eps of 1 after
            // normalisation.
            for (int i = 0; i < diagonalLength; i++)
                if (Math.Abs(matrix[i, i] - 1) <= eps)
                    rank++;
            // A result of zero is reported as 1, so an all-zero matrix gives 1, not 0.
            return rank == 0 ? 1 : rank;
        }
    }
}
