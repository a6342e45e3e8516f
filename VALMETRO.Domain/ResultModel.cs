using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VALMETRO.Domain {
    /// <summary>
    /// Invariant'ish object the return type of the methods called by a Home controller after applying an action on menu items
    /// </summary>
    public class ResultModel {
        /// <summary>
        /// Success is true when no error has been added. There is no separate success flag.
        /// </summary>
        public bool Success {
            get { return (Errors == null || !Errors.Any()); }
        }

        /// <summary>
        /// Errors is get-only and always set at construction, so adding an error cannot hit null.
        /// </summary>
        public void AddError(string error) { Errors.Add(error); }

        /// <summary>
        /// A null errors sequence throws here.
        /// </summary>
        public void AddErrors(IEnumerable<string> errors) { foreach ( var error in errors ) Errors.Add(error); }
        /// <summary>
        /// A null source, or one without errors, is ignored.
        /// </summary>
        public void AddErrors(ResultModel source) { if (source != null && !source.Success) AddErrors(source.Errors); }
        public ICollection<string> Errors { get; } = new List<string>();
    }

    /// <summary>
    /// Adds a result value. Success still depends only on Errors, so a set Result does not mean
    /// success.
    /// </summary>
    public class ResultModel<T> : ResultModel {
        public ResultModel () {

        }

        public ResultModel (T result) {
            Result = result;
        }

        public T Result { get; set; }
    }

    /// <summary>
    /// should be used as an invariant'ish object the return type of the methods called by a Home controller after applying an action on menu items
    /// </summary>
    public static class ResultModelExtensions {
        /// <summary>
        /// Returns the same instance so calls can be chained. error must be a valid format string
        /// for errorArgs.
        /// </summary>
        public static TM WithErrorFormat<TM> ( this TM me, string error, params object [] errorArgs ) where TM : ResultModel {
            me.AddError(string.Format(error, errorArgs));

            return me;
        }

        /// <summary>
        /// This overload keeps the ResultModel&lt;T&gt; type for fluent use.
        /// </summary>
        public static ResultModel<T> WithErrorFormat<T>(this ResultModel<T> me, string error, params object[] errorArgs) {
            me.AddError(string.Format(error, errorArgs));

            return me;
        }

        public static TM WithError<TM> ( this TM me, string error )  where TM : ResultModel {
            me.AddError(error);

            return me;
        }

        public static ResultModel<T> WithError<T>(this ResultModel<T> me, string error) {
            me.AddError(error);

            return me;
        }


        public static TM WithErrors<TM> ( this TM me, ResultModel source ) where TM : ResultModel {
            me.AddErrors(source);

            return me;
        }

        public static ResultModel<T> WithErrors<T>(this ResultModel<T> me, ResultModel source) {
            me.AddErrors(source);

            return me;
        }

        

        /// <summary>
        /// Sets Result but does not clear errors already present.
        /// </summary>
        public static ResultModel<T> WithSuccess<T>(this ResultModel<T> me, T result) {
            me.Result = result;

            return me;
        }
    }
}
