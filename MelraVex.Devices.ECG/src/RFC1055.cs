/*
 * Frames byte packets in the SLIP style. Encode wraps data between END bytes and escapes any END
 * or ESC inside it. Decode pulls the first complete frame from a receive buffer and reports how
 * many bytes it consumed, so the caller can drop those bytes and call again.
 */
using System.Collections.Generic;

namespace MelraVex.Devices
{
    public static class RFC1055
    {
        private const byte END = 0xC0;

        private const byte ESC = 0xDB;

        private const byte ESC_END = 0xDC;

        private const byte ESC_ESC = 0xDD;

        /// <summary>
        /// Закодировать данные согласно протоколу RFC1055
        /// </summary>
        /// <param name="data">Данные для кодирования</param>
        /// <returns>Закодированные данные</returns>
        public static byte[] Encode(IReadOnlyList< byte> data)
        {
            // Each frame starts and ends with END; for example, {0x01, 0xC0} encodes to C0 01 DB
            // DC C0.
            var res = new List<byte> {END};
            for (int i = 0; i < data.Count; i++)
                switch (data[i])
                {
                    case END:
                        res.Add(ESC);
                        res.Add(ESC_END);
                        break;
                    case ESC:
                        res.Add(ESC);
                        res.Add(ESC_ESC);
                        break;
                    default:
                        res.Add(data[i]);
                        break;
                }
            res.Add(END);
            return res.ToArray();
        }

        /// <summary>
        /// Декодировать данные согласно протоколу RFC1055
        /// </summary>
        /// <param name="data">Закодированные данные</param>
        /// <param name="count">Количество элементов</param>
        /// <param name="bytesProcessed">Количество обработанных байт</param>
        /// <returns>Очищенный от нулевых кадров пакет данных</returns>
        public static byte[] Decode(IReadOnlyList< byte> data, int count,  out int bytesProcessed)
        {
            // Null data or a zero count returns null with nothing consumed.
            bytesProcessed = 0;
            //проверяем аргументы
            if ((data == null) || (count == 0))
                return null;
            //избавляемся от идущих подряд END
	        int i;
            // Leading END bytes are empty frames and are skipped; bytesProcessed counts them even
            // if no frame follows.
            for (i = 0; ((i < count) && (data[i] == END)); i++);

            bytesProcessed = i;
            int j = i;
            //ищем первый END без экранирования
            for (; ((j < count) && (data[j] != END)); j++);

            // With no closing END within count bytes, the frame is incomplete: null is returned
            // and only the leading ENDs are marked consumed.
            if (j == count)
                //достигли конца данных, ничего не нашли
                return null;
            else
            {
                //декодируем данные
                var res = new List<byte>();
                for (int k = i; k < j; k++)
                    if (data[k] == ESC)
                    {
                        // An ESC followed by a byte other than ESC_END or ESC_ESC matches neither
                        // case, so the ESC is dropped and the next byte is copied on the following
                        // pass. An ESC just before the closing END is kept.
                        if (k<j-1)
                            switch (data[k + 1])
                            {
                                case ESC_END:
                                    res.Add(END);
                                    k++;
                                    break;
                                case ESC_ESC:
                                    res.Add(ESC);
                                    k++;
                                    break;
                            }
                        else
                            res.Add(ESC);
                    }
                    else
                        res.Add(data[k]);
                // This also consumes the closing END; for example, C0 C0 01 DB DC C0 decodes to
                // {0x01, 0xC0} with bytesProcessed 6.
                bytesProcessed = j + 1;
                return res.ToArray();
            }
        }
    }
}
