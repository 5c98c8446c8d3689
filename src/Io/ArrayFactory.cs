/*
 * Allocates jagged two- and three-level arrays and fills them before returning, so callers can
 * index in-range positions without creating inner arrays themselves. A negative depth in
 * CreateCube is the only case that leaves inner arrays null.
 */
using System;

namespace Io
{
    internal static class ArrayFactory
    {
        /// <summary>
        /// Each row is its own zero-filled array. A negative rows count throws OverflowException,
        /// and so does a negative columns count when rows is above zero.
        /// </summary>
        public static float[][] CreateFloatGrid(int rows, int columns)
        {
            var grid = new float[rows][];
            for (int row = 0; row < rows; row++)
            {
                grid[row] = new float[columns];
            }

            return grid;
        }

        public static T[][] CreateGrid<T>(int rows, int columns) where T : new()
        {
            var grid = new T[rows][];
            for (int row = 0; row < rows; row++)
            {
                grid[row] = new T[columns];
            }

            for (int row = 0; row < rows; row++)
            {
                for (int column = 0; column < columns; column++)
                {
                    // Each cell gets its own instance, so reference-type cells never share an
                    // object; rows 2 and columns 3 means six separate constructions.
                    grid[row][column] = Activator.CreateInstance<T>();
                }
            }

            return grid;
        }

        public static T[][][] CreateCube<T>(int rows, int columns, int depth) where T : new()
        {
            var cube = new T[rows][][];
            for (int row = 0; row < rows; row++)
            {
                cube[row] = new T[columns][];
            }

            for (int row = 0; row < rows; row++)
            {
                for (int column = 0; column < columns; column++)
                {
                    // A negative depth skips allocation and leaves cube[row][column] null rather
                    // than throwing. A depth of 0 still gives empty inner arrays.
                    if (depth < 0)
                    {
                        continue;
                    }

                    cube[row][column] = new T[depth];
                    for (int level = 0; level < depth; level++)
                    {
                        cube[row][column][level] = Activator.CreateInstance<T>();
                    }
                }
            }

            return cube;
        }
    }
}
