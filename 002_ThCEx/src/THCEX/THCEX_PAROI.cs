namespace THCEX
{
    /// <summary>
    /// This class is internal and has no COM attributes, so only this assembly creates or reads
    /// walls. Numbers start at zero and name at null until set.
    /// </summary>
    internal class THCEX_PAROI
    {
        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="THCEX_PAROI"/>.
        /// </summary>
        public THCEX_PAROI()
        { }

        // [ GETTERS / SETTERS ]
        // ================================

        /// <summary>
        /// Gets or sets the nom de la paroi.
        /// </summary>
        /// <value>Le nom de la paroi.</value>
        public string name
        {
            // Any string is accepted, including null or a name already used by another wall.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets la surface de la paroi.
        /// </summary>
        /// <value>La surface de la paroi.</value>
        public double Aparoi
        {
            // Aparoi and U take any double, even a negative value or NaN; nothing here checks
            // them.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le U de la paroi.
        /// </summary>
        /// <value>Le U de la paroi.</value>
        public double U
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le type de vitrage.
        /// </summary>
        /// <value>Le type de vitrage.</value>
        public int Type_baie
        {
            // Type_baie, ori and Ori_masque_oph are bare int codes with no range check, so a
            // value's meaning depends on the code that reads it.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'orientation de la paroi.
        /// </summary>
        /// <value>L'orientation de la paroi.</value>
        public int ori
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'orientation des masque de la paroi.
        /// </summary>
        /// <value>L'orientation des masques de a paroi.</value>
        public int Ori_masque_oph
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'ibr de la paroi.
        /// </summary>
        /// <value>L'ibr de la paroi.</value>
        public int IBR
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le sw_1
        /// </summary>
        /// <value>sw_1</value>
        public double Sw_1
        {
            // Sw_1 to Tl_3 form three pairs with matching suffixes. Nothing links a pair's two
            // values or limits their range.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le tl_1
        /// </summary>
        /// <value>tl_1</value>
        public double Tl_1
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le sw_2
        /// </summary>
        /// <value>sw_2</value>
        public double Sw_2
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le tl_2
        /// </summary>
        /// <value>tl_2</value>
        public double Tl_2
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le sw_3
        /// </summary>
        /// <value>sw_3</value>
        public double Sw_3
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le tl_3
        /// </summary>
        /// <value>tl_3</value>
        public double Tl_3
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'angle des masque proche de la paroi.
        /// </summary>
        /// <value>L'angle des masques proche de la paroi.</value>
        public double Anglemph
        {
            // Anglemph and Angleml are stored exactly as given; this class fixes no unit and no
            // bounds.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'angle des masque lointain de la paroi.
        /// </summary>
        /// <value>L'angle des masques lointain de la paroi.</value>
        public double Angleml
        {
            get;
            set;
        }


    }
}
