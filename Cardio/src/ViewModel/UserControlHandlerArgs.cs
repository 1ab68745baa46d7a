namespace Cardio.ViewModel
{
	public class UserControlHandlerArgs
	{
		/// <summary>
		/// Event payload passed to UserControlHandler subscribers; PatientHeader sends the height
		/// offset as a boxed int.
		/// </summary>
		public UserControlHandlerArgs(object data)
	    {
	        Data = data;

        }
        /// <summary>
        /// Several values are passed as one object[] payload.
        /// </summary>
        public UserControlHandlerArgs(params object[] data)
        {
            Data = data;
        }

        public object Data{ get; }

    }
}
