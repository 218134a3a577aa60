/// This file contains most of the compiler code. It parses the source
/// code, applies usage rules, and emits the resulting executable statements.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace ElleLix.QuickScript
{
    using ElleLix.Scripting;
    using ElleLix.QuickScript.Model;
    using ElleLix.QuickScript.Digest;
    using ElleLix.QuickScript.Runtime;
    using RS = ElleLix.QuickScript.Runtime;
    using RT = System.Reflection;
    using SS = ElleLix.Scripting;

    /// <summary>
    /// Compiles QuickScript source text into runtime objects, either a single expression or a
    /// client script made of statements. Each public entry point resets the shared VariableIndexes,
    /// Indirects and ExternalReferences tables through Prepare, then parses. It rejects a tree of
    /// the wrong shape by adding a parser error, and copies errors and referenced assembly names
    /// into the out lists. Only when no error exists does it walk the model tree through the
    /// overloaded Emit methods, which map each node to an Evaluate or Run object. Nodes with no
    /// direct mapping go to Digester.Digest and are emitted again. After emitting, every
    /// subexpression is scanned so that field, property and custom-property reads are registered
    /// with the reference manager.
    /// </summary>
    internal class QuickScriptCompilerInternal : MarshalByRefObject
    {
        //----------------------------------------------------------------
        public IScriptExpression CompileExpression(
          string expressionText,
          SS.IReferenceManager referenceManager,
          out Type expressionType,
          out IList libraries,
          out IList errors)
        {
            // Parse the source code.
            Parser parser = new Parser();
            // Asks the parser for an expression, but the tree can still come back as Statements,
            // so the check below must stay.
            parser.WantExpression = true;
            // Prepare must come before Parse so that indexes and external references from an
            // earlier compile on this object do not leak into this one.
            Prepare(referenceManager);
            // Expressions always parse against an empty location list, unlike client scripts,
            // which pass the caller's list; the value only lives for the duration of Parse.
            Types.GraphicAssemblyLocations = new List<string>();
            parser.Parse(expressionText);
            // Reset straight after parsing so the list is not held past this compile.
            Types.GraphicAssemblyLocations = null;       // TFS 56939

            // Fail if is a 'statement'.
            if (parser.Tree is Statements)
            {
                Statements statements = (Statements)parser.Tree;
                if (statements.Count == 0)
                    parser.Errors.Add(new ErrorInfo("Expression is blank", 1, 1, 1, 1));
                else
                {
                    // A non-empty Statements tree means the text was terminated like a statement,
                    // so the error is placed at the end of the first statement.
                    CodeSpan cs = (statements[0] as Statement).CodeSpan;
                    parser.Errors.Add(
                      new ErrorInfo("Not expecting ';'", cs.End.Line, cs.End.Column, cs.End.Line, cs.End.Column));
                }

            }

            // Emit any errors.
            GetErrors(parser, out errors);

            // Emit the libraries.
            GetLibraries(parser, out libraries);

            // Emit the executable expression.
            if (parser.Errors.Count == 0 && parser.Tree is ElleLix.QuickScript.Model.Expression)
            {
                // Reached only when the tree is an Expression and no error was added; a Statements
                // tree always has an error by now and falls to the null return.
                ElleLix.QuickScript.Model.Expression expression = (ElleLix.QuickScript.Model.Expression)parser.Tree;
                SS.IScriptExpression ex = Emit(expression);
                // The model's static type is reported to the caller alongside the runtime object.
                expressionType = expression.Type;

                // Registration runs over every nested expression, not just the root, so members
                // reached inside method arguments or operators are also recorded; a root Property
                // with a non-empty reference path is then wrapped in EvaluateSimpleProperty.
                foreach (ElleLix.QuickScript.Model.Expression e in expression.GetAllExpressions())     // TFS 26878 - need to pick up any hidden fields or properties
                    AddReferenceMaybe(referenceManager, e);

                // Create the script expressions
                if (expression is ElleLix.QuickScript.Model.Property &&
                  GetReferenceString(expression).Length > 0)
                    return new EvaluateSimpleProperty(ex);
                else
                    return ex;
            }
            else
            {
                // On failure both results are null, while errors and libraries have already been
                // filled above, so callers still get the reasons.
                expressionType = null;
                return null;
            }
        }

        //----------------------------------------------------------------
        public IClientScript CompileClientScript(
          string scriptText,
          List<string> graphicAssemblyLocations,
          SS.IReferenceManager referenceManager,
          out IList libraries,
          out IList errors)
        {
            // Parse the source code.
            Parser parser = new Parser();
            // Same reset, parse and reset order as CompileExpression, except that the caller's
            // graphic assembly locations are visible to the parser.
            Prepare(referenceManager);
            Types.GraphicAssemblyLocations = graphicAssemblyLocations;
            parser.Parse(scriptText);
            Types.GraphicAssemblyLocations = null;      // TFS 56939

            // Fail if is an 'expression' because we're expecting statements.
            if (parser.Tree is ElleLix.QuickScript.Model.Expression)
            {
                // A bare expression is not a valid script, so the error is reported as a missing
                // terminator.
                ElleLix.QuickScript.Model.Expression expression = (ElleLix.QuickScript.Model.Expression)parser.Tree;
                CodeSpan loc = expression.CodeSpan;
                loc = new CodeSpan(loc.End.Line, loc.End.Column + 1, loc.End.Line, loc.End.Column + 1);
                parser.Errors.Add(
                  new ErrorInfo("Expected ';'", loc.End.Line, loc.End.Column, loc.End.Line, loc.End.Column));
            }

            // Emit any errors.
            GetErrors(parser, out errors);

            // Emit the referenced libraries (for .NET objects).
            GetLibraries(parser, out libraries);

            // Emit the executable script.
            if (parser.Errors.Count == 0 && parser.Tree is Statements)
            {
                // Emit(IList) opens one variable scope around the top-level statements, and nested
                // blocks open their own scopes inside it.
                Statements statements = (Statements)parser.Tree;
                IClientScript clientScript = new ClientScript(Emit(statements));

                // Registration happens after emission, so any indexes or external references
                // created while emitting already exist.
                foreach (ElleLix.QuickScript.Model.Expression e in statements.GetAllExpressions())     // TFS 26878 - need to pick up any hidden fields or properties
                    AddReferenceMaybe(referenceManager, e);

                // The returned script already holds the emitted statements; reference registration
                // only affects the reference manager.
                return clientScript;
            }
            else
                return null;
        }

        //----------------------------------------------------------------
        private void AddReferenceMaybe(SS.IReferenceManager referenceManager, ElleLix.QuickScript.Model.Expression e)
        {
            // Only these three node kinds can produce a reference; all other expressions are
            // ignored here.
            if ((e is Field) ||
              (e is Property) || (e is ElleLix.QuickScript.Model.CustomProperty))
            {
                // Empty unless the member chain ends at a custom property, embedded or hosted
                // root; see GetReferenceString.
                string name = GetReferenceString(e);

                SS.ReferenceType referenceType;

                // CustomProperty is tested first, so it is given the CustomProperty reference type
                // even if it also matches a later test.
                if (e is ElleLix.QuickScript.Model.CustomProperty)
                    referenceType = SS.ReferenceType.CustomProperty;
                else if (e is Property)
                    referenceType = SS.ReferenceType.DotNetProperty;
                else
                    referenceType = SS.ReferenceType.DotNetField;

                // An empty name means the member hangs off something the reference manager cannot
                // resolve, such as a local variable, so nothing is added.
                if (name.Length > 0)  // TFS 353090
                    referenceManager.Add(name, SS.ReferenceManagerFlags.Read, referenceType);
            }
        }

        //----------------------------------------------------------------
        private string GetReferenceString(ElleLix.QuickScript.Model.Expression expression)
        {
            // Builds a dotted path by walking from the outermost member inward through each
            // Instance and prepending names. Example: Property Y on Field X on a CustomProperty
            // whose FullName is A.B gives Y, then X.Y, then A.B.X.Y, and the loop stops there.
            string name = "";
            // Set only when the walk reaches a root the reference manager can resolve; if it stays
            // false, the partial path is thrown away.
            bool acceptPartial = false;       // should not allow reference like "w1"

            do
            {
                string one = null;

                // Inner is unwrapped on every pass, so a member reached through Inner continues
                // the walk on its Outer.
                if (expression is Inner)
                    expression = (expression as Inner).Outer;

                if (expression is Property)
                {
                    Property p = expression as Property;
                    one = p.PropertyInfo.Name;
                    expression = p.Instance;
                }
                else if (expression is Field)
                {
                    Field field = expression as Field;
                    one = field.FieldInfo.Name;
                    expression = field.Instance;
                }
                else if (expression is ElleLix.QuickScript.Model.CustomProperty)
                {
                    // A custom property's FullName already holds its whole path, so the walk ends
                    // after prepending it.
                    acceptPartial = true;
                    one = (expression as ElleLix.QuickScript.Model.CustomProperty).FullName;
                }
                else if (expression is Embedded)
                {
                    // Embedded works the same way: its FullName is prepended and ends the walk.
                    acceptPartial = true;
                    one = (expression as Embedded).FullName;
                }
                else if (expression is Hosted)
                {
                    // Hosted ends the walk without adding a name, so Property X directly on Hosted
                    // yields just X.
                    acceptPartial = true;
                }

                // Any other node, such as a variable, a method call or a null instance, stops the
                // walk with acceptPartial still false, so the result is empty.
                if (one == null)
                    break;

                if (name.Length > 0)
                    name = one + "." + name;
                else
                    name = one;

            } while (!acceptPartial);

            // Without a resolvable root, even a non-empty path is reported as "".
            if (!acceptPartial)
                return "";
            else
                return name;
        }

        //----------------------------------------------------------------
        private void Prepare(SS.IReferenceManager referenceManager)
        {
            // Clears the per-compile tables, so indexes handed out by Emit start fresh for each
            // compile.
            VariableIndexes.Clear();
            Indirects.Clear();
            ExternalReferences.Clear();
            // Attaches the caller's reference manager to the external reference table for this
            // compile.
            ExternalReferences.ReferenceManager = referenceManager;
        }

        //----------------------------------------------------------------
        private void GetErrors(Parser parser, out IList errors)
        {
            // Copies into a new list so callers never hold the parser's own error collection.
            errors = new ArrayList();

            foreach (ErrorInfo info in parser.Errors)
                errors.Add(info);
        }

        //----------------------------------------------------------------
        private void GetLibraries(Parser parser, out IList libraries)
        {
            // The hashtable keys act as a set, so an assembly referenced many times is listed
            // once; the output order follows hashtable enumeration, not source order.
            Hashtable assemblies = new Hashtable();
            parser.GetReferencedAssemblies(assemblies);

            libraries = new ArrayList();

            // Only the simple assembly name is returned, without version or culture.
            foreach (RT.Assembly assembly in assemblies.Keys)
                libraries.Add(assembly.GetName().Name);
        }

        //----------------------------------------------------------------
        private IScriptStatement[] Emit(IList statements)
        {
            // Each statement list is one block: it is emitted inside its own VariableIndexes
            // scope. If, While and For bodies call back here, so scopes nest exactly as blocks do.
            IScriptStatement[] ss = new IScriptStatement[statements.Count];
            int i = 0;

            VariableIndexes.EnterScope();

            foreach (Statement statement in statements)
                ss[i++] = Emit(statement);

            VariableIndexes.LeaveScope();

            return ss;
        }

        //----------------------------------------------------------------
        private IScriptStatement Emit(Statement statement)
        {
            // Declaration.
            if (statement is Declaration)
            {
                Declaration declaration = statement as Declaration;

                // Array dimensions are fixed at compile time from the constant value of each
                // expression and truncated to int, so a dimension of 3.7 becomes 3.
                int[] dimensions = new int[declaration.Dimensions.Count];
                int i = 0;
                foreach (ElleLix.QuickScript.Model.Expression exp in declaration.Dimensions)
                    dimensions[i++] = (int)exp.GetDouble();

                // The declared type and dimensions are stored in the declaration object, which is
                // created when the statement runs.
                return new RunDeclaration(declaration.VariableName, declaration.Type, dimensions);
            }

            // Assignment.
            else if (statement is Assignment)
            {
                return Emit(statement as Assignment);
            }

            // ExpressionStatement.
            else if (statement is ExpressionStatement)
            {
                ExpressionStatement expressionStatement = statement as ExpressionStatement;
                return new RunExpressionStatement(Emit(expressionStatement.Expression));
            }

            // If.
            else if (statement is IfThenElse)
            {
                IfThenElse conditional = statement as IfThenElse;
                // Conditions are coerced to bool before emission, so the runtime only ever tests a
                // boolean.
                IScriptExpression condition = Emit(Coerce.ChangeType(conditional.Condition, typeof(bool)));
                IScriptStatement[] then_s = Emit(conditional.ThenStatements);
                IScriptStatement[] else_s = Emit(conditional.ElseStatements);
                return new RunIfThenElse(condition, then_s, else_s);
            }

            // While.
            else if (statement is While)
            {
                While iteration = statement as While;
                // While uses the same bool coercion; its body is emitted in its own scope.
                IScriptExpression condition = Emit(Coerce.ChangeType(iteration.Condition, typeof(bool)));
                IScriptStatement[] statements = Emit(iteration.Statements);
                return new RunWhile(condition, statements);
            }

            // For...Next.
            else if (statement is ForNext)
            {
                ForNext iteration = statement as ForNext;
                // The loop variable is resolved to an index before the body is emitted. Start, end
                // and step are coerced to double, and step is null when omitted, leaving the
                // default to RunForNext.
                int index = VariableIndexes.GetIndex(iteration.Variable.Name);
                IScriptExpression start = Emit(Coerce.ChangeType(iteration.Start, typeof(double)));
                IScriptExpression end = Emit(Coerce.ChangeType(iteration.End, typeof(double)));
                IScriptExpression step = (iteration.Step != null) ? Emit(Coerce.ChangeType(iteration.Step, typeof(double))) : null;
                IScriptStatement[] statements = Emit(iteration.Statements);
                return new RunForNext(index, start, end, step, statements);
            }

            // For Each.
            else if (statement is ForEach)
            {
                ForEach iteration = statement as ForEach;
                // For Each resolves its variable the same way; the collection is emitted as is,
                // with no coercion.
                int index = VariableIndexes.GetIndex(iteration.Variable.Name);
                IScriptExpression collection = Emit(iteration.Collection);
                IScriptStatement[] statements = Emit(iteration.Statements);
                return new RunForEach(index, collection, statements);
            }

            // Exit For.
            else if (statement is ExitFor)
            {
                // Exit For and Exit While both become a plain RunBreak, so which loop ends depends
                // only on where the statement sits at run time.
                return new RunBreak();
            }

            // Exit While.
            else if (statement is ExitWhile)
            {
                return new RunBreak();
            }

            // Unknown.
            else
                return new RunNop();
        }

        //----------------------------------------------------------------
        private IScriptStatement Emit(Assignment assignment)
        {
            // The source is coerced to the destination's type, except when the destination is an
            // ExternalReference, where the value is passed through unchanged.
            IScriptExpression source;
            if (assignment.Destination.Type == typeof(ExternalReference))
                source = Emit(assignment.Source);
            else
                source = Emit(Coerce.ChangeType(assignment.Source, assignment.Destination.Type));

            if (assignment.Destination is Variable)
            {
                Variable variable = assignment.Destination as Variable;
                // A variable typed ExternalReference holds a reference, so assigning to it writes
                // through Indirects to the referenced attribute instead of storing into the
                // variable slot.
                int index = VariableIndexes.GetIndex(variable.Name);
                if (variable.Type == typeof(ExternalReference))
                    return new RunSetAttribute(Indirects.GetReferenceIndex(index), source);
                else
                    return new RunSetVariable(index, source);
            }

            else if (assignment.Destination is Field)
            {
                Field field = assignment.Destination as Field;
                // The field's owner is emitted as an expression; static fields have no instance,
                // so the null Emit result is passed.
                return new RunSetField(Emit(field.Instance), field.FieldInfo, source);
            }

            else if (assignment.Destination is ElleLix.QuickScript.Model.CustomProperty)
            {
                ElleLix.QuickScript.Model.CustomProperty customProperty = assignment.Destination as ElleLix.QuickScript.Model.CustomProperty;
                return new RunSetCustomProperty(Emit(customProperty.Instance), customProperty.Name, source);
            }

            else if (assignment.Destination is Embedded)
            {
                // An Embedded destination emits a no-op, so such an assignment has no effect at
                // run time.
                return new RunNop();        // should already have been checked
            }

            else if (assignment.Destination is ElleLix.QuickScript.Model.External)
            {
                ElleLix.QuickScript.Model.External external = assignment.Destination as ElleLix.QuickScript.Model.External;
                // AddWrite records the external name as written and returns its slot index for the
                // runtime setter.
                int index = ExternalReferences.AddWrite(external.Name);
                return new RunSetAttribute(index, source);
            }

            else if (assignment.Destination is Element)
            {
                Element element = assignment.Destination as Element;

                // Elements of an external reference are registered under the name with "[]"
                // appended, and only the first index is used, coerced to int.
                if (element.Instance.Type == typeof(ExternalReference))
                {
                    int index;

                    if (element.Instance is ElleLix.QuickScript.Model.External)
                        index = ExternalReferences.AddWrite((element.Instance as ElleLix.QuickScript.Model.External).Name + "[]");
                    else
                    {
                        // For a reference held in a variable, the slot comes from Indirects, the
                        // same as for plain variable writes.
                        Variable variable = element.Instance as Variable;
                        int variableIndex = VariableIndexes.GetIndex(variable.Name);
                        index = Indirects.GetReferenceIndex(variableIndex);
                    }

                    IScriptExpression indexValue = Emit(Coerce.ChangeType((ElleLix.QuickScript.Model.Expression)element.Indices[0], typeof(int)));
                    return new RunIndexedSetAttribute(index, indexValue, source);
                }

                else if (element.Instance.Type.IsArray)
                {
                    // Array indexes are emitted once, before the element-type check, and each is
                    // coerced to int.
                    IScriptExpression[] idx = EmitIndexes(element.Indices);

                    if (element.Instance.Type.GetElementType() == typeof(ExternalReference))
                    {
                        int index = 0;
                        return new RunSetAttribute(index, source);
                    }

                    else
                        return new RunSetIndexedExpression(Emit(element.Instance), idx, source);
                }
            }

            // Any destination not handled above, including array elements of other types, is
            // rewritten by Digester.Digest and emitted again.
            return Emit(Digester.Digest(assignment));     // Here for embedded elements or properties
        }

        //----------------------------------------------------------------
        private IScriptExpression Emit(ElleLix.QuickScript.Model.Expression expression)
        {
            // Returns null for a missing expression, such as the instance of a static member, so
            // callers can pass the result straight into runtime objects.
            if (expression == null)
                return null;
            // Bool.
            if (expression is ElleLix.QuickScript.Model.Bool)
                return new EvaluateConstant((expression as ElleLix.QuickScript.Model.Bool).Value);

            // Number.
            else if (expression is ElleLix.QuickScript.Model.Number)
            {
                double d = (expression as ElleLix.QuickScript.Model.Number).Value;
                // Whole numbers become int constants and all others double: 3.0 yields int 3, 2.5
                // yields double 2.5.
                if (d != (int)d)
                    return new EvaluateConstant(d);
                else
                    return new EvaluateConstant((int)d);
            }

            // Constant double (from a BYREF parameter)
            else if (expression is ConstantDouble)
                return new EvaluateConstant((expression as ConstantDouble).Value);

            // Null.
            else if (expression is Null)
                return new EvaluateNull();

            // Box.
            else if (expression is Box)
                return Emit((expression as Box).Expression);

            // Unbox.
            else if (expression is Unbox)
                return Emit((expression as Unbox).Expression);

            // Type.
            else if (expression is TypeExpression)
                return new EvaluateConstant((expression as TypeExpression).TypeToEmit);

            // Cast.
            else if (expression is Cast)
                return Emit((expression as Cast).Expression);

            // ByRef.
            else if (expression is ByRef)
                return Emit((expression as ByRef).Expression);

            // ConstantString.
            else if (expression is ConstantString)
            {
                string constantValue = (expression as ConstantString).Value;
                // Doubled quotes in the source literal collapse to one, so the text a""b becomes
                // a"b.
                return new EvaluateConstant(constantValue.Replace("\"\"", "\""));       // fix up doubled quotes
            }

            // Things that are not handled above but might answer with a double 
            // (ConstantString or Variable)
            else if (expression.CanGetDouble && !expression.Type.IsEnum)
            {
                // Any remaining node whose value is known at compile time, except enums, is folded
                // into a Number and coerced back to its own type. This test comes before Variable,
                // so a variable with a known value is emitted as a constant.
                Number number = new Number(expression.GetDouble()); // TFS 20264 - don't emit the Arch type
                return Emit(Coerce.ChangeType(number, expression.Type));
            }

            // Variable.
            else if (expression is Variable)
            {
                Variable variable = expression as Variable;
                // Variables are accessed by slot index; an ExternalReference variable reads
                // through Indirects instead of the slot itself.
                int index = VariableIndexes.GetIndex(variable.Name);
                if (variable.Type == typeof(ExternalReference))
                    return new EvaluateReference(Indirects.GetReferenceIndex(index));
                else
                    return new EvaluateVariable(index);
            }

            // External.
            else if (expression is ElleLix.QuickScript.Model.External)
            {
                // AddRead records the name as read and returns the slot the runtime reads from.
                int index = ExternalReferences.AddRead((expression as ElleLix.QuickScript.Model.External).Name);
                return new EvaluateReference(index);
            }

            // Hosted.
            else if (expression is Hosted)
                return new EvaluateHosted();

            // Inner.
            else if (expression is Inner)
                return new EvaluateInner(Emit((expression as Inner).Outer));

            // Parameter.
            else if (expression is Parameter)
                return new EvaluateParameter((expression as Parameter).Name);

            // CustomProperty.
            else if (expression is ElleLix.QuickScript.Model.CustomProperty)
            {
                ElleLix.QuickScript.Model.CustomProperty customProperty = expression as ElleLix.QuickScript.Model.CustomProperty;
                // The instance is emitted first and passed along, so the runtime resolves the
                // property name on it.
                return new EvaluateCustomProperty(customProperty.Name, Emit(customProperty.Instance));
            }

            // Embedded.
            else if (expression is Embedded)
            {
                Embedded embedded = expression as Embedded;
                // Embedded members are resolved by name on their emitted instance in the same way.
                return new EvaluateEmbedded(embedded.Name, Emit(embedded.Instance));
            }

            // ScriptExchange.
            else if (expression is ScriptExchange)
                return new EvaluateScriptExchange();

            // Not.
            else if (expression is LogicalNot)
            {
                LogicalNot not = expression as LogicalNot;
                return new EvaluateNot(Emit(not.Expression));
            }

            // Usable.
            else if (expression is Usable)
            {
                Usable usable = expression as Usable;
                return new EvaluateUsable(Emit(usable.Expression));
            }

            // QualityOf.
            else if (expression is QualityOf)
            {
                QualityOf qualityOf = expression as QualityOf;
                return new EvaluateQuality(Emit(qualityOf.Expression));
            }

            // Complement.
            else if (expression is Complement)
            {
                Complement complement = expression as Complement;
                // The operand is coerced to int before emission, so the complement always works on
                // an integer.
                return new EvaluateComplement(Emit(Coerce.ChangeType(complement.Expression, typeof(int))));
            }

            // Binary.
            else if (expression is Binary)
                return Emit(expression as Binary);

            // Method.
            else if (expression is Method)
            {
                Method method = expression as Method;
                RT.ParameterInfo[] parameterInfos = method.Parameters;

                // A method called on an ExternalReference variable receives the variable's raw
                // slot value, not the attribute it refers to. A static LogMessage with a single
                // string parameter gets a dedicated EvaluateLogMessage; every other call goes
                // through EvaluateFunction.Create.
                if (method.Instance is Variable && method.Instance.Type == typeof(ExternalReference))
                {
                    int index = VariableIndexes.GetIndex((method.Instance as Variable).Name);
                    IScriptExpression x = new EvaluateVariable(index);
                    return EvaluateFunction.Create(method.MethodInfo, x, EmitArguments(method.Arguments, parameterInfos));
                }

                else if (method.MethodInfo.Name == "LogMessage" &&       // TFS 6367
                  method.Instance == null &&
                  method.Parameters.Length == 1 &&
                  method.Parameters[0].ParameterType == typeof(string))
                    return new EvaluateLogMessage(EmitArguments(method.Arguments, parameterInfos)[0]);

                else
                return EvaluateFunction.Create(method.MethodInfo,
                  Emit(method.Instance), EmitArguments(method.Arguments, parameterInfos));
            }

            // Constructor.
            else if (expression is Constructor)
            {
                // Constructors are digested first; if the result is still a Constructor it is
                // emitted directly, otherwise the rewritten node goes back through Emit.
                expression = Digester.Digest(expression);
                if (expression is Constructor)
                {
                    Constructor constructor = expression as Constructor;
                    RT.ParameterInfo[] parameterInfos = constructor.Parameters;

                    return new EvaluateConstructor(
                      constructor.ConstructorInfo, EmitArguments(constructor.Arguments, parameterInfos));
                }
                else
                    return Emit(expression);
            }

            // ParamsArray.
            else if (expression is ParamsArray)
            {
                // Each params argument is emitted separately, and the element type is passed along
                // so the runtime can build the array.
                IList args = (expression as ParamsArray).Arguments;
                Type elementType = expression.Type.GetElementType();
                IScriptExpression[] items = new IScriptExpression[args.Count];
                int i = 0;
                foreach (ElleLix.QuickScript.Model.Expression arg in args)
                    items[i++] = Emit(arg);
                return new EvaluateParamsArray(items, elementType);
            }

            // Field.
            else if (expression is Field)
            {
                Field field = expression as Field;
                IScriptExpression x = null;
                // A field on an ExternalReference variable reads from the variable slot itself,
                // matching how method calls treat such a variable.
                if (field.Instance is Variable && field.Instance.Type == typeof(ExternalReference))
                {
                    Variable variable = field.Instance as Variable;
                    x = new EvaluateVariable(VariableIndexes.GetIndex(variable.Name));
                }
                else
                    x = Emit(field.Instance);
                return new EvaluateField(x, field.FieldInfo);
            }

            // Element.
            else if (expression is Element)
            {
                Element element = expression as Element;

                // Real arrays use all indexes coerced to int; an external reference uses only the
                // first index and is registered under the name with "[]" appended.
                if (element.Instance.Type.IsArray)
                    return new EvaluateElement(Emit(element.Instance), EmitIndexes(element.Indices));

                else if (element.Instance.Type == typeof(ExternalReference))
                {
                    int index;
                    if (element.Instance is ElleLix.QuickScript.Model.External)
                        index = ExternalReferences.AddRead((element.Instance as ElleLix.QuickScript.Model.External).Name + "[]");
                    else
                    {
                        Variable variable = element.Instance as Variable;
                        int variableIndex = VariableIndexes.GetIndex(variable.Name);
                        index = Indirects.GetReferenceIndex(variableIndex);
                    }

                    IScriptExpression indexValue = Emit(Coerce.ChangeType((ElleLix.QuickScript.Model.Expression)element.Indices[0], typeof(int)));
                    return new EvaluateIndexedReference(index, indexValue);
                }
            }

            // Anything not matched above, including Element on other types, is rewritten by
            // Digester.Digest and emitted again.
            return Emit(Digester.Digest(expression));     // Here for embedded elements or properties
        }

        //----------------------------------------------------------------
        private IScriptExpression Emit(Binary binary)
        {
            // LogicalAnd.
            if (binary is LogicalAnd)
            {
                // Logical operands are emitted without bool coercion, unlike If and While
                // conditions.
                IScriptExpression l = Emit(binary.LeftOperand);
                IScriptExpression r = Emit(binary.RightOperand);
                return new EvaluateAnd(l, r);
            }

            // LogicalOr.
            else if (binary is LogicalOr)
            {
                // LogicalOr likewise passes both operands through uncoerced.
                IScriptExpression l = Emit(binary.LeftOperand);
                IScriptExpression r = Emit(binary.RightOperand);
                return new EvaluateOr(l, r);
            }

            // Addition.
            else if (binary is Addition)
            {
                // Addition and subtraction also pass both operands through, so mixing operand
                // types is handled at run time.
                IScriptExpression l = Emit(binary.LeftOperand);
                IScriptExpression r = Emit(binary.RightOperand);
                return new EvaluateAddition(l, r);
            }

            // Subtraction.
            else if (binary is Subtraction)
            {
                IScriptExpression l = Emit(binary.LeftOperand);
                IScriptExpression r = Emit(binary.RightOperand);
                return new EvaluateSubtraction(l, r);
            }

            // Comparison.
            else if (binary is Comparison)
            {
                IScriptExpression l = Emit(binary.LeftOperand);
                IScriptExpression r = Emit(binary.RightOperand);

                // Each comparison kind maps to its own evaluator; any Comparison not matched here
                // falls to EvaluateNotEqual.
                if (binary is LessThan)
                    return new EvaluateLessThan(l, r);
                else if (binary is GreaterThan)
                    return new EvaluateGreaterThan(l, r);
                else if (binary is LessThanOrEqual)
                    return new EvaluateLessThanOrEqual(l, r);
                else if (binary is GreaterThanOrEqual)
                    return new EvaluateGreaterThanOrEqual(l, r);
                else if (binary is Equal)
                    return new EvaluateEqual(l, r);
                else
                    return new EvaluateNotEqual(l, r);
            }

            // Every binary operator other than these five is rewritten by Digester.Digest and
            // emitted again.
            return Emit(Digester.Digest(binary));     // Here for remaining operators
        }

        //----------------------------------------------------------------
        private IScriptExpression[] EmitIndexes(IList expressions)
        {
            // Every index is coerced to int before emission, whatever its source type.
            IScriptExpression[] indexes = new IScriptExpression[expressions.Count];
            int i = 0;
            foreach (ElleLix.QuickScript.Model.Expression expression in expressions)
                indexes[i++] = Emit(Coerce.ChangeType(expression, typeof(int)));
            return indexes;
        }

        //----------------------------------------------------------------
        private IScriptExpression[] EmitArguments(IList expressions, RT.ParameterInfo[] parameters)
        {
            ArrayList arguments = new ArrayList();

            // Arguments.Convert matches the argument expressions to the parameter list before
            // emission; ToArray with the element type gives a typed IScriptExpression array.
            foreach (object argument in Arguments.Convert(expressions, parameters))
                arguments.Add(Emit((ElleLix.QuickScript.Model.Expression)argument));

            return (IScriptExpression[])arguments.ToArray(typeof(IScriptExpression));
        }
    }
}
